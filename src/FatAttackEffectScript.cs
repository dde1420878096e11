/*
 * Plays a heavy strike on the target; Init places the effect there and turns it along the
 * attacker-to-target direction. cast starts the melee motion, waits PrepareTime before the
 * particles, then waits EffectTime more and wounds on an accepted hit. The hit clip plays whether
 * or not the attack was accepted.
 */
using Assets.Script.Common;
using UnityEngine;

public class FatAttackEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private ParticleSystem ps;
    [SerializeField] private AudioClip hitClip;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);

        transform.position = Target.transform.position;
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast(AcceptEffect));
    }

    private System.Collections.IEnumerator cast(bool AcceptEffect)
    {
        meleeCast();
        yield return new WaitForSeconds(PrepareTime);
        ps.Play();
        yield return new WaitForSeconds(EffectTime);
        if (AcceptEffect)
            RunWound();
        AudioHelper.PlayOneShot(Audio, hitClip, 1f);
    }
}
