/*
 * An enemy block that either strikes at once or, in charging mode, aims a ram at a recorded tile.
 * CheckAttackType flips AttackType to Charging. StartCharging then spawns a rotated indicator
 * child and saves the target's BattlePos, and CalcEnemyAttack later looks that position up again,
 * resolves the ram, resets AttackType to ImmediatelyAttack and removes the indicator. The saved
 * position and indicator are shared between StartCharging and CalcEnemyAttack, so they must be
 * called in that order.
 */
using System;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
/// <summary>
/// 蓄力增伤
/// 
/// 持续冲撞
/// 
/// </summary>
public class DreadSkullManager : EnemyBaseBlock
{
    [SerializeField]
    private GameObject chargePrefab;

    [SerializeField]
    private BaseEffect chargeEffectPrefab;

    private Vector2 chargeTargetPos;

    private GameObject chargeShow;

    protected override void OnInit()
    {
        // The int ranges exclude the upper bound, so damage is 10 to 11, HP is 10 to 14 and shield
        // is 10 to 14.
        DamageOrigin = UnityEngine.Random.Range(10, 12);
        HpOrigin = UnityEngine.Random.Range(10, 15);
        ShieldOrigin = UnityEngine.Random.Range(10, 15);
        ActionPoint = 2;
        AttackRange = 1;
        base.OnInit();
    }

    /// <summary>
    /// A switch to Charging can only happen while AttackType is ImmediatelyAttack. In any other
    /// state this returns ImmediatelyAttack without changing the stored AttackType.
    /// </summary>
    protected override EnemyAttackType CheckAttackType(float xrange, float yrange, int xdir, int ydir)
    {
        if (AttackType == EnemyAttackType.ImmediatelyAttack)
        {
            float ran = UnityEngine.Random.Range(0, 1.0f);
            if (ran <= 1.1f)
                return EnemyAttackType.ImmediatelyAttack;
            else
            {
                // Storing Charging in AttackType is what routes the next CalcEnemyAttack into the
                // ram branch.
                AttackType = EnemyAttackType.Charging;
                return EnemyAttackType.Charging;
            }
        }
        else
            return EnemyAttackType.ImmediatelyAttack;
    }

    protected override float StartCharging(float xrange, float yrange, int xdir, int ydir)
    {
        chargeShow = Instantiate(this.chargePrefab);
        chargeShow.transform.SetParent(this.transform);
        chargeShow.transform.localPosition = Vector3.zero;
        chargeShow.transform.localScale = Vector3.one;


        // The tile position is saved instead of the block, so the ram lands on that tile and hits
        // whoever stands there when CalcEnemyAttack runs.
        chargeTargetPos = Target.BattlePos;
        Vector3 toTargetVector = Target.transform.position - this.transform.position;
        // Rotates the indicator about the Z axis by the signed angle from this block's right
        // vector to the vector toward the target, so it points at the target.
        chargeShow.transform.Rotate(new Vector3(0, 0, 1), BlockHelper.AngleSigned(this.transform.right, toTargetVector, new Vector3(0, 0, 1)));

        return 0;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (AttackType == EnemyAttackType.ImmediatelyAttack)
        {
            BlockActiveModel[] ret1 = new BlockActiveModel[1];
            BlockActiveModel ret0 = new BlockActiveModel();

            int d0 = this.Damage;
            BaseEffect e0 = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
            e0.Init(this, this.Target, this.Blocks);

            ret0.Damage = d0;
            ret0.Effect = e0;

            ret1[0] = ret0;
            return ret1;
        }
        else
        {
            // The reset comes first so the next turn starts again from ImmediatelyAttack, whether
            // or not a block is found at the saved tile.
            AttackType = EnemyAttackType.ImmediatelyAttack;
            BlockActiveModel[] ret1 = new BlockActiveModel[1];
            BlockActiveModel ret0 = new BlockActiveModel();

            int d0 = this.Damage;
            BaseEffect e0 = Instantiate(this.chargeEffectPrefab).GetComponent<BaseEffect>();
            BaseBlock target = Blocks.Find(t => t.BattlePos == chargeTargetPos);
            if (target != null)
            {
                e0.Init(this, target, this.Blocks);
                // The ram deals 0 damage unless the current Target stands on the checked line.
                ret0.Damage = 0;

                // dir points from the charge tile back toward this block, so subtracting it steps
                // away from this block. For example, with this block at (0,0) and the tile at
                // (1,0), dir is (-1,0) and the tiles (1,0), (2,0) and (3,0) are checked. Target on
                // any of them gets four times Damage.
                Vector2 dir = (this.BattlePos - chargeTargetPos);
                for (int i = 0; i < 3; i++)
                {
                    Vector2 newpos = target.BattlePos - dir * i;
                    BaseBlock targett = Blocks.Find(t => t.BattlePos == newpos);
                    if (targett == Target)
                    {
                        ret0.Damage = d0 * 4;
                    }
                }

                ret0.Effect = e0;

                ret1[0] = ret0;

                // The indicator is destroyed 0.1 seconds later, but only when a block was found on
                // the saved tile.
                Destroy(chargeShow, 0.1f);
                return ret1;
            }
            else
                return new BlockActiveModel[0];
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_DreadSkullDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_DreadSkull);
    }
}
