/*
 * Puts a scratch on the target: Init moves the effect there, and Run starts cast. cast triggers
 * the melee motion, particles and hit clip at once, whatever AcceptEffect is, then waits
 * PrepareTime plus EffectTime with no step after it. No wound is applied here.
 */
using Assets.Script.Common;
using UnityEngine;
public class ScrathEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public AudioClip hitClip;
    public ParticleSystem ps;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        transform.position = Target.transform.position;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast());
    }

    System.Collections.IEnumerator cast()
    {
        meleeCast();
        ps.Play();
        AudioHelper.PlayOneShot(Audio, hitClip, 1f);
        yield return new WaitForSeconds(PrepareTime + EffectTime);
    }
}
