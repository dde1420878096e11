/*
 * Defines a melee enemy that chooses between a two-hit spear thrust and a spear throw. Once its
 * health is below half and a FortressMageManager block is on the field, it moves away instead of
 * attacking. CheckAttackRange records the decision in attackType and moveType. CalcEnemyAttack
 * builds the action from attackType, and PathSelect reads moveType to decide which way to path.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 城堡守卫角色
/// </summary>
public class FortressGuardManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    [SerializeField]
    private SpearMeleeEffectScript meleeEffect;
    [SerializeField]
    private SpearThrowEffectScript rangeEffect;

    private int attackType;
    private int moveType;

    protected override void OnInit()
    {
        // Unity's integer Random.Range excludes the upper bound, so damage is 12–14 and health and
        // shield are each 20–24.
        DamageOrigin = UnityEngine.Random.Range(12, 15);
        HpOrigin = UnityEngine.Random.Range(20, 25);
        ShieldOrigin = UnityEngine.Random.Range(20, 25);
        ActionPoint = 2;
        AttackRange = 1;
        base.OnInit();
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        bool mageCheck = false;
        // The retreat branch needs health below 50% and some FortressMageManager in
        // Battle_Manager.Blocks; attackType is left unchanged in that branch.
        if (this.HpCurrent < this.HpMax * 0.5f)
        {
            var mage = Battle_Manager.Blocks.Find(t => t is FortressMageManager);
            if (mage != null)
            {
                mageCheck = true;
            }
        }
        if (!mageCheck)
        {
            // Adjacent on both axes (ranges ≤1) picks the thrust; up to two tiles on each axis
            // picks the throw.
            if (xrange <= 1 && yrange <= 1)
            {
                attackType = 0;
                return true;
            }
            if (xrange <= 2 && yrange <= 2)
            {
                attackType = 1;
                return true;
            }
            // moveType 0 keeps normal pathing whenever the target is out of both reaches.
            this.moveType = 0;
        }
        else
        {
            this.moveType = 1;
        }
        return false;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attackType == 0)
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            // The thrust splits DamageOrigin into two hits with integer division, e.g. 13 gives
            // two hits of 6; action.Damage stays 0 because the effect carries the hits.
            int dmg = DamageOrigin;
            SpearMeleeEffectScript effect = Instantiate(this.meleeEffect).GetComponent<SpearMeleeEffectScript>();
            effect.Init(this, this.Target, Blocks);
            effect.SetAttackTimes(2, dmg / 2);
            action.Damage = 0;
            action.Effect = effect;
            actions[0] = action;
            return actions;
        }
        else
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            int dmg = DamageOrigin;
            SpearThrowEffectScript effect = Instantiate(this.rangeEffect).GetComponent<SpearThrowEffectScript>();
            effect.Init(this, this.Target, Blocks);
            // The throw uses the current Damage value rather than DamageOrigin.
            action.Damage = Damage;
            action.Effect = effect;
            actions[0] = action;
            return actions;
        }
    }

    protected override IEnumerator PathSelect(float xrange, float yrange, int xdir, int ydir)
    {
        if (this.moveType == 0)
        {
            yield return StartCoroutine(base.PathSelect(xrange, yrange, xdir, ydir));
        }
        else
        {
            // Negating both direction signs makes the base pathing step the opposite way.
            yield return StartCoroutine(base.PathSelect(xrange, yrange, -xdir, -ydir));
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_FortressGuardDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_FortressGuard);
    }
}
