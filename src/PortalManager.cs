/*
 * Swaps the origin and target blocks through a pair of portals. Run records both positions, calls
 * ReadyMove on the origin, puts the In portal on the origin's sprite and the Out portal on the
 * target, and grows both from zero over PrepareTime. Then the target jumps to the origin's place.
 * The origin shrinks out over half of EffectTime, reappears at the target's place and grows back
 * to its own scale. Finally the portals shrink away over AfterTime, FinishMove is called, and the
 * effect destroys itself.
 */
using UnityEngine;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Common;

public class PortalManager : BaseEffect
{
    [SerializeField] private ParticleSystem In;
    [SerializeField] private ParticleSystem Out;
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        // Both positions are captured before anything moves, because both blocks are reassigned
        // later.
        Vector3 originpos = Origin.transform.position;
        Vector2 originbattlepos = Origin.BattlePos;

        Vector3 targetpos = Target.transform.position;
        Vector2 targetbattlepos = Target.BattlePos;
        Origin.ReadyMove();

        In.transform.position = Origin.ShowObjectSprite.transform.position;
        Out.transform.position = Target.transform.position;

        // A zero-duration tween sets the scale to zero before the particles play.
        LeanTween.scale(In.gameObject, Vector2.zero, 0);
        LeanTween.scale(Out.gameObject, Vector2.zero, 0);
        In.Play();
        Out.Play();
        LeanTween.scale(In.gameObject, new Vector3(1.2f, 1.2f), PrepareTime);
        LeanTween.scale(Out.gameObject, new Vector3(1.2f, 1.2f), PrepareTime).setOnComplete(() =>
        {
            Target.transform.position = originpos;
            Target.BattlePos = originbattlepos;
            // The origin's scale is saved so that it can grow back to it after shrinking to zero.
            Vector3 blockscale = Origin.transform.localScale;
            LeanTween.scale(Origin.gameObject, Vector3.zero, EffectTime / 2).setOnComplete(() =>
            {             
                Origin.transform.position = targetpos;
                Origin.BattlePos = targetbattlepos;

                LeanTween.scale(Origin.gameObject, blockscale, EffectTime / 2).setOnComplete(() =>
                {                    
                    LeanTween.scale(In.gameObject, Vector2.zero, AfterTime);
                    LeanTween.scale(Out.gameObject, Vector2.zero, AfterTime);
                    Origin.FinishMove();
                    Destroy(gameObject,0.2f);
                });
            });
        });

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
