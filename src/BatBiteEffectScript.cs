/*
 * Plays a bat bite on the target block: two jaw sprites open apart, snap shut and then hide, and
 * the wound is applied at the moment they shut. Init places the effect and hides the jaws, and Run
 * must follow it. Run schedules the whole sequence at once through chained LeanTween callbacks and
 * a delayed hide, using PrepareTime, EffectTime and AfterTime from BaseEffect as the three phases.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;

public class BatBiteEffectScript : BaseEffect
{
    [SerializeField]
    private SpriteRenderer mouthUp;
    [SerializeField]
    private SpriteRenderer mouthDown;
    [SerializeField]
    private AudioClip biteClip;
    [SerializeField]
    private AudioClip bloodClip;

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );
        mouthUp.Hide();
        mouthDown.Hide();

        // The effect is placed at the target's position shifted by 0.5 on each axis through Shift,
        // so the jaws close over that offset point rather than the block's centre.
        transform.position = Target.transform.position.Shift( 0.5f, 0.5f );
    }


    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        mouthUp.Show( PrepareTime / 2, 0, 1 );
        mouthDown.Show( PrepareTime / 2, 0, 1 );

        // The opening phase lasts PrepareTime and moves the upper jaw up to local y 0.85; its
        // completion starts the closing phase, so the bite sound, blood sound and wound always
        // follow in that order.
        LeanTween.moveLocalY( mouthUp.gameObject, 0.85f, PrepareTime ).setOnComplete( () =>
                                                                                          {
                                                                                              AudioHelper.PlayOneShot( Audio, biteClip, 1 );
                                                                                              // The jaw closes back to 0.2 over EffectTime with
                                                                                              // ease-in-quart, slow at first and fast at the end;
                                                                                              // with PrepareTime 0.4 and EffectTime 0.2 the jaws
                                                                                              // meet at 0.6 s.
                                                                                              LeanTween.moveLocalY( mouthUp.gameObject, 0.2f, EffectTime ).
                                                                                                        setEaseInQuart().
                                                                                                        setOnComplete( () =>
                                                                                                                           {
                                                                                                                               AudioHelper.PlayOneShot( Audio, bloodClip, 1 );
                                                                                                                               // Only the upper jaw's chain plays the blood sound
                                                                                                                               // and calls RunWound, so the wound is applied once,
                                                                                                                               // and only when AcceptEffect is true.
                                                                                                                               if ( AcceptEffect )
                                                                                                                                   RunWound();
                                                                                                                           } );
                                                                                          } );
        // The lower jaw mirrors the upper one at -0.85 and -0.2 with the same durations, so both
        // meet together; its final callback does nothing.
        LeanTween.moveLocalY( mouthDown.gameObject, -0.85f, PrepareTime ).setOnComplete( () =>
                                                                                             {
                                                                                                 LeanTween.moveLocalY( mouthDown.gameObject, -0.2f, EffectTime ).
                                                                                                           setEaseInQuart().
                                                                                                           setOnComplete( () =>
                                                                                                                              {

                                                                                                                              } );
                                                                                             } );

        // The hide is queued now with PrepareTime + EffectTime, the moment both closing tweens
        // end, instead of being started from a callback.
        mouthUp.Hide( AfterTime, PrepareTime + EffectTime );
        mouthDown.Hide( AfterTime, PrepareTime + EffectTime );
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }
}
