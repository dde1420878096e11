/*
 * Plays a melee strike on the target: Run moves the effect onto the target and starts cast, which
 * triggers the attacker's melee motion and the particles, waits PrepareTime, then plays the hit
 * clip and applies the wound on an accepted hit, or only the swing clip on a miss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Common;

public class DoubleHitEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private ParticleSystem ps;
    public AudioClip hitClip;
    public AudioClip swingClip;

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Target.transform.position;
        StartCoroutine(cast(AcceptEffect, resultType));
    }

    IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        ps.Play();
        yield return new WaitForSeconds(PrepareTime);
        if (AcceptEffect)
        {
            GameObjectAudioHelper.PlayClipOneShot(this, hitClip);
            RunWound();
        }
        else
        {
            GameObjectAudioHelper.PlayClipOneShot(this, swingClip);
        }
    }
}
