/*
 * Plays a basic slash on the target. Init hides the slash sprite by zeroing its alpha, turns the
 * effect toward the target and moves it there. cast starts the melee motion and particles and
 * waits PrepareTime. An accepted hit then plays the hit clip at half volume and applies the wound;
 * a miss plays the swing clip at full volume.
 */
using Assets.Script.Common;
using UnityEngine;

public class NormalEffect1Script : Assets.Script.Effect.MainEffect.BaseEffect
{
    public SpriteRenderer slashsprite;
    public AudioClip hitClip;
    public AudioClip swingClip;
    public ParticleSystem ps;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        slashsprite.color = new Color(1, 1, 1, 0);
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
        transform.position = Target.transform.position;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast(AcceptEffect, resultType));
    }

    System.Collections.IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        ps.Play();
        yield return new WaitForSeconds(PrepareTime);
        if (AcceptEffect)
        {
            AudioHelper.PlayOneShot(Audio, hitClip, 0.5f);
            RunWound();
        }
        else
        {
            AudioHelper.PlayOneShot(Audio, swingClip, 1f);
        }
    }
}
