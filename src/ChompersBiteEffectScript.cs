/*
 * Plays a chomping bite on the target block: two jaw sprites fade in, open apart, snap shut and
 * fade out, and the wound is applied when they shut. Init makes both jaws fully transparent and
 * centres the effect on the target. Run then schedules every step at once through LeanTween, using
 * PrepareTime, EffectTime and AfterTime from BaseEffect as the three phases.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;

public class ChompersBiteEffectScript : BaseEffect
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
        // Alpha starts at 0 so the fade-in in Run begins from invisible.
        mouthUp.color = new Color( 1, 1, 1, 0 );
        mouthDown.color = new Color( 1, 1, 1, 0 );

        transform.position = Target.transform.position;
    }


    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        // One tween on the upper jaw's object drives both colours, so the jaws fade in together
        // over the first half of PrepareTime while they are still opening.
        LeanTween.value( mouthUp.gameObject, new Color( 1, 1, 1, 0 ), new Color( 1, 1, 1, 1 ), PrepareTime / 2 ).setOnUpdate(
            ( Color val ) =>
                {
                    mouthUp.color = val;
                    mouthDown.color = val;
                } );

        // The upper jaw opens to local y 1.2 over PrepareTime, then closes to 0.5 over EffectTime
        // with ease-in-quart; the bite sound plays as the closing starts.
        LeanTween.moveLocalY( mouthUp.gameObject, 1.2f, PrepareTime ).setOnComplete( () =>
                                                                                         {
                                                                                             AudioHelper.PlayOneShot( Audio, biteClip, 1 );
                                                                                             LeanTween.moveLocalY( mouthUp.gameObject, 0.5f, EffectTime ).
                                                                                                       setEaseInQuart().
                                                                                                       setOnComplete( () =>
                                                                                                                          {
                                                                                                                              AudioHelper.PlayOneShot( Audio, bloodClip, 1 );
                                                                                                                              // The blood sound and RunWound sit only on the upper
                                                                                                                              // jaw's chain, so the wound is applied once, and
                                                                                                                              // only when AcceptEffect is true.
                                                                                                                              if ( AcceptEffect )
                                                                                                                                  RunWound();
                                                                                                                          } );
                                                                                         } );
        // The lower jaw mirrors the upper at -1.2 and -0.5 with the same durations, so both meet
        // at PrepareTime + EffectTime; its last callback is empty.
        LeanTween.moveLocalY( mouthDown.gameObject, -1.2f, PrepareTime ).setOnComplete( () =>
                                                                                            {
                                                                                                LeanTween.moveLocalY( mouthDown.gameObject, -0.5f, EffectTime ).
                                                                                                          setEaseInQuart().
                                                                                                          setOnComplete( () =>
                                                                                                                             {

                                                                                                                             } );
                                                                                            } );

        // The fade-out waits PrepareTime + EffectTime, the moment the jaws meet: with 0.4, 0.2 and
        // an AfterTime of 0.3 it starts at 0.6 s and ends at 0.9 s.
        LeanTween.value( mouthUp.gameObject, new Color( 1, 1, 1, 1 ), new Color( 1, 1, 1, 0 ), AfterTime ).setOnUpdate(
            ( Color val ) =>
                {
                    mouthUp.color = val;
                    mouthDown.color = val;
                } ).setDelay( PrepareTime + EffectTime );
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
