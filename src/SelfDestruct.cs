using UnityEngine;

public class SelfDestruct : MonoBehaviour
{

    public float selfdestruct_in = 4.0f;			// the time until self destruct


    // Use this for initialization
    void Start()
    {
        // A zero time means the object is kept; any other value schedules its removal once at
        // start.
        if (selfdestruct_in != 0)
        {
            Destroy(gameObject, selfdestruct_in);	// Destroy gameobject in set time
        }
    }
}
