/*
 * Moves a finger and a two-layer line along a list of blocks, adding one line point per block,
 * then raises OnTipOver. Init needs a non-empty path: it sets the first point and starts the
 * coroutine.
 */
using Assets.Script.Block.Base;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipLineManager : MonoBehaviour
{
    public GameObject finger;
    public LineRenderer lineborder;
    public LineRenderer linecontainer;
    public delegate void tipDelegate(TipLineManager sender);

    public event tipDelegate OnTipOver;

    public void Init(List<BaseBlock> path)
    {
        finger.transform.position = path[0].transform.position;
        lineborder.positionCount = 1;
        linecontainer.positionCount = 1;
        lineborder.SetPosition(0, path[0].transform.position);
        linecontainer.SetPosition(0, path[0].transform.position);
        StartCoroutine(run(path));
    }

    private IEnumerator run(List<BaseBlock> path)
    {
        // Each segment takes 0.8 seconds: a new point starts as a copy of the previous one and is
        // tweened to the next block before the loop continues.
        float onePointTime = 0.8f;
        for (int i = 1; i < path.Count; i++)
        {
            lineborder.positionCount = i + 1;
            linecontainer.positionCount = i + 1;
            lineborder.SetPosition(i, lineborder.GetPosition(i - 1));
            linecontainer.SetPosition(i, linecontainer.GetPosition(i - 1));
            LeanTween.value(this.gameObject, path[i - 1].transform.position, path[i].transform.position, onePointTime).setOnUpdate(delegate (Vector3 pos)
            {
                finger.transform.position = pos;
                lineborder.SetPosition(i, pos);
                linecontainer.SetPosition(i, pos);
            });
            yield return new WaitForSeconds(onePointTime);
        }
        // Destruction is set for one second later, and OnTipOver fires 0.8 seconds from now,
        // before the object goes. With four blocks, the event fires at 3.2 seconds and the object
        // is gone at 3.4.
        Destroy(this.gameObject, 1);
        yield return new WaitForSeconds(onePointTime);
        if (OnTipOver != null)
        {
            OnTipOver(this);
        }
    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
