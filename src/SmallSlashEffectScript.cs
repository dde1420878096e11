/*
 * Plays a small slash at the target; Init places the effect there and turns it along the
 * attacker-to-target direction. cast starts the melee motion, waits PrepareTime before the
 * particles, then waits EffectTime more before the outcome. An accepted hit plays the hit clip at
 * half volume and applies the wound; a miss plays the swing clip at full volume.
 */
using UnityEngine;
using Assets.Script.Common;

public class SmallSlashEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public AudioClip hitClip;
    public AudioClip swingClip;
    public ParticleSystem ps;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        transform.position = Target.transform.position;
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast(AcceptEffect, resultType));
    }

    System.Collections.IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        yield return new WaitForSeconds(PrepareTime);
        ps.Play();
        yield return new WaitForSeconds(EffectTime);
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
