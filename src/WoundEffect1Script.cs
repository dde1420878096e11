/*
 * Plays a particle burst on the target and gives an enemy target a small twist. The object removes
 * itself one second after DestorySelf.
 */
using Assets.Script.Block.Base;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

public class WoundEffect1Script : BaseWoundEffect
{
    private ParticleSystem particle;

    public override void Init(BaseBlock origin, BaseBlock target)
    {
        base.Init(origin, target);
        // Init must run before Effect, because Effect plays the particle system cached here.
        particle = transform.GetComponentInChildren<ParticleSystem>();
        transform.position = target.transform.position;
    }

    public override void Effect()
    {
        particle.Play();
        if (Target.MainType == Assets.Script.Common.BlockType.Enemy)
        {
            var enemy = Target as EnemyBaseBlock;
            enemy.SmallTwist(0.05f, 0.2f, 0.5f);
        }
    }

    public override void DestorySelf()
    {
        DestroyObject(gameObject, 1);
    }
}
