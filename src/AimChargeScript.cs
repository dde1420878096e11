/*
 * Animates an aiming marker made of four pieces: they start hidden and pushed outward, fade in
 * while sliding inward, then pulse in and out until DestroySelf fades them away and removes the
 * object.
 */
using UnityEngine;

public class AimChargeScript : MonoBehaviour
{
    [SerializeField]
    GameObject aimleft;
    [SerializeField]
    GameObject aimright;
    [SerializeField]
    GameObject aimtop;
    [SerializeField]
    GameObject aimbottom;

    // Use this for initialization
    void Awake()
    {
        // Zero-duration tweens act at once, so each piece is invisible and 1.2 units out along its
        // own axis before the first frame.
        LeanTween.alpha(aimleft, 0, 0);
        LeanTween.moveLocalX(aimleft, -1.2f, 0);
        LeanTween.alpha(aimright, 0, 0);
        LeanTween.moveLocalX(aimright, 1.2f, 0);
        LeanTween.alpha(aimtop, 0, 0);
        LeanTween.moveLocalY(aimtop, 1.2f, 0);
        LeanTween.alpha(aimbottom, 0, 0);
        LeanTween.moveLocalY(aimbottom, -1.2f, 0);
    }

    void Start()
    {
        LeanTween.alpha(aimleft, 1, 0.5f);
        // After the 0.5 s inward move to 1, the piece ping-pongs between 1 and 1.2 with no end.
        LeanTween.moveLocalX(aimleft, -1, 0.5f).setOnComplete(() => { LeanTween.moveLocalX(aimleft, -1.2f, 0.5f).setLoopPingPong(); });
        LeanTween.alpha(aimright, 1, 0.5f);
        LeanTween.moveLocalX(aimright, 1, 0.5f).setOnComplete(() => { LeanTween.moveLocalX(aimright, 1.2f, 0.5f).setLoopPingPong(); });
        LeanTween.alpha(aimtop, 1, 0.5f);
        LeanTween.moveLocalY(aimtop, 1, 0.5f).setOnComplete(() => { LeanTween.moveLocalY(aimtop, 1.2f, 0.5f).setLoopPingPong(); });
        LeanTween.alpha(aimbottom, 1, 0.5f);
        LeanTween.moveLocalY(aimbottom, -1, 0.5f).setOnComplete(() => { LeanTween.moveLocalY(aimbottom, -1.2f, 0.5f).setLoopPingPong(); });
    }

    public void DestroySelf()
    {
        LeanTween.alpha(aimleft, 0, 0.25f);   
        LeanTween.alpha(aimright, 0, 0.25f);        
        LeanTween.alpha(aimtop, 0, 0.25f);        
        // All four fades last 0.25 s, so the completion of the bottom piece's fade alone destroys
        // the whole object.
        LeanTween.alpha(aimbottom, 0, 0.25f).setOnComplete(()=> { Destroy(gameObject); });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
