/*
 * Hits the target and up to two more cells behind it, on the line running away from the attacker,
 * with two slash particle systems. Init turns the effect to face from origin to target. Run moves
 * the effect onto the target and starts show. show claims the affected blocks for the attacker,
 * plays both slashes, waits PrepareTime, and then wounds and hides each claimed block.
 */
using Assets.Script.Common;
using System.Collections.Generic;
using UnityEngine;

public class DoubleSlashScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private ParticleSystem slash1;
    [SerializeField] private ParticleSystem slash2;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Target.transform.position;
        meleeCast();
        StartCoroutine(show());
    }

    System.Collections.IEnumerator show()
    {
        List<BaseBlock> effectblock = new List<BaseBlock>();
        // dir points from the target back to the origin, so Target - dir * i steps away from the
        // attacker. For origin (2,0) and target (3,0), dir is (-1,0), and i = 0, 1, 2 gives (3,0),
        // (4,0), (5,0).
        Vector2 dir = Origin.BattlePos - Target.BattlePos;
        for (int i = 0; i < 3; i++)
        {
            Vector2 newpos = Target.BattlePos - dir * i;
            BaseBlock p = Blocks.Find(t => t.BattlePos == newpos);
            // Only nature blocks with no LockFrom set are taken. Writing the attacker's BlockKey
            // into LockFrom claims them, so any other code testing the same condition passes them
            // over.
            if (p != null && p.IsNature() && p.LockFrom == string.Empty)
            {
                p.LockFrom = Origin.BlockKey;
                effectblock.Add(p);
            }
        }

        slash1.Play();
        slash2.Play();
        yield return new WaitForSeconds(PrepareTime);
        foreach (BaseBlock item in effectblock)
        {
            // Each claimed block gets its own wound instance from WoundPrefab, which runs its
            // effect. The block's Hide is then called with that wound's EffectTime before the
            // wound object destroys itself.
            Assets.Script.Effect.WoundEffect.BaseWoundEffect wound = Instantiate(WoundPrefab).GetComponent<Assets.Script.Effect.WoundEffect.BaseWoundEffect>();
            wound.Init(Origin, item);
            wound.Effect();
            item.Hide(wound.EffectTime, true, true, 0.25f);
            wound.DestorySelf();
        }

    }
}
