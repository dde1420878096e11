/*
 * The caster charges into the target over PrepareTime, with a charge sound at the start. On
 * arrival an area particle and an impact sound play at the target, and each nature block within 1
 * of the target gets its own poison buff. After PrepareTime plus EffectTime the caster returns
 * over AfterTime to the position recorded before the charge.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Common;
using Assets.Script.Buff;
using System.Collections.Generic;
public class WaspChargeEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] AudioClip impactClip;
    [SerializeField] AudioClip chargeClip;
    [SerializeField] ParticleSystem aoePS;
    [SerializeField] BuffBase poisonBuff;
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast(AcceptEffect, resultType));
    }
    IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        // Recorded before ReadyMove and the tween, so the return goes to the pre-charge spot.
        var oldoriginpos = Origin.transform.position;
        Origin.ReadyMove();
        LeanTween.move(Origin.gameObject, Target.transform.position, PrepareTime).setEaseInCubic().setOnComplete(() =>
        {
            aoePS.transform.position = Target.transform.position;
            aoePS.Play();
            AudioHelper.PlayOneShot(Audio,impactClip,1);
            var nearblocks = BlockHelper.SearchNearbyNature(Blocks,Target.BattlePos.x, Target.BattlePos.y, false, 1);
            foreach(var block in nearblocks)
            {
                var poison = GameObject.Instantiate(poisonBuff);
                // A fresh instance per block, so no buff object is shared between blocks.
                poison.Init(2,Blocks,block, 3);
                block.AddBuff(poison);
            }
        }).setOnStart(()=>
        {
            AudioHelper.PlayOneShot(Audio,chargeClip,1);
        });
        yield return new WaitForSeconds(PrepareTime + EffectTime);
        LeanTween.move(Origin.gameObject, oldoriginpos, AfterTime).setEaseInOutSine();
    }
}
