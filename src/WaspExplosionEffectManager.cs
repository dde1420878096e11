/*
 * The caster flies to a target point over PrepareTime with a charge sound, then the explosion
 * object is activated there and the caster is hidden. SetTargetPos chooses the point; otherwise
 * the target block's position is used.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class WaspExplosionEffectManager : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] AudioClip chargeClip;
    [SerializeField] GameObject explosionPS;
    Vector2 TargetPos = Vector2.zero;
    public void SetTargetPos(Vector2 targetPos)
    {
        TargetPos = targetPos;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        Origin.ReadyMove();
        // A zero vector doubles as unset, so a point set exactly at the world origin is replaced
        // by the target block's position.
        if(TargetPos==Vector2.zero)
        {
            TargetPos = Target.transform.position;
        }
        LeanTween.move(Origin.gameObject, TargetPos, PrepareTime).setEaseInCubic().setOnComplete(() =>
        {
            explosionPS.transform.position = TargetPos;
            explosionPS.SetActive(true);
            Origin.Hide(0, true, true, 0.1f, 5);
        }).setOnStart(() =>
        {
            AudioHelper.PlayOneShot(Audio,chargeClip,1);
        });
    }
}
