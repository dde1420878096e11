/*
 * Draws a polyline through two LineRenderers, the one on this object and a child named
 * LineContent, keeping both in step as points are appended, removed, cleared or reversed.
 */
using System;
using UnityEngine;
public class LinkLineScript : MonoBehaviour
{
    LineRenderer line;
    LineRenderer content;
    private void Awake()
    {
        line = GetComponent<LineRenderer>();
        content = transform.Find("LineContent").GetComponent<LineRenderer>();

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// Appends the point as the new last vertex of both renderers.
    /// </summary>
    public void AddLine(Vector2 point)
    {
        line.positionCount++;
        line.SetPosition(line.positionCount - 1, point);
        content.positionCount++;
        content.SetPosition(content.positionCount - 1, point);
    }

    //減少一格
    public void DescLine()
    {
        // The guards keep the count from going below zero when a line is already empty.
        if (line.positionCount > 0)
        {
            line.positionCount--;
        }

        if (content.positionCount > 0)
        {
            content.positionCount--;
        }

    }

    public void ClearLine()
    {
        line.positionCount = 0;
        content.positionCount = 0;
    }

    public void ReverseLine()
    {
        //方塊反轉了
        Vector3[] p = new Vector3[line.positionCount];
        // Positions are read from the outer renderer only and written to both, so the inner line
        // takes the outer line's reversed order.
        line.GetPositions(p);
        Array.Reverse(p);
        line.SetPositions(p);
        content.SetPositions(p);
    }

    public int LineCount { get { return line.positionCount; } }

}
