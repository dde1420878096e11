/*
 * Holds four serialized point objects and path properties. Init sets StartPoint to (3, 0, 0);
 * MidPoints, P1s and P2s can only be set from inside the class.
 */
using UnityEngine;


public class LeechPathScript : MonoBehaviour
{
    public GameObject p1up;
    public GameObject p1down;
    public GameObject p2up;
    public GameObject p2down;

    public Vector3 StartPoint { get; private set; }
    public GameObject[] MidPoints { get; private set; }
    public GameObject[] P1s { get; private set; }
    public GameObject[] P2s { get; private set; }

    public void Init(int bloodNum)
    {
        StartPoint = new Vector3(3, 0, 0);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
