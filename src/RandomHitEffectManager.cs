/*
 * Plays a hit visual and sound at the target. Run moves the effect onto the target and starts the
 * melee motion; show waits PrepareTime, plays the particles, and picks the hit clip at half volume
 * or the swing clip at full volume. No wound is applied here.
 */
using UnityEngine;
using Assets.Script.Common;

public class RandomHitEffectManager : Assets.Script.Effect.MainEffect.BaseEffect
{

    public ParticleSystem ps;
    public AudioClip hitClip;
    public AudioClip swingClip;

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Target.transform.position;
        meleeCast();
        StartCoroutine(show(AcceptEffect));
    }

    System.Collections.IEnumerator show(bool AcceptEffect)
    {
        yield return new WaitForSeconds(PrepareTime);
        ps.Play();
        if (AcceptEffect)
        {
            AudioHelper.PlayOneShot(Audio, hitClip, 0.5f);
        }
        else
        {
            AudioHelper.PlayOneShot(Audio, swingClip, 1f);
        }
    }
}
