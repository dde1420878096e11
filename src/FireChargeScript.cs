/*
 * Plays a sound once on creation, grows the object from zero to full scale over one second, and
 * destroys it three seconds after creation.
 */
using Assets.Script.Common;
using UnityEngine;

public class FireChargeScript : MonoBehaviour
{
    [SerializeField]
    AudioClip clip;
    AudioSource Audio;
    // Use this for initialization
    void Awake()
    {
        Audio = GetComponent<AudioSource>();
        AudioHelper.PlayOneShot(Audio, clip, 1);
        LeanTween.scale(gameObject, Vector2.zero, 0);
        LeanTween.scale(gameObject, Vector2.one, 1);
        Destroy(gameObject, 3);
    }

    void Start()
    {
      

       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
