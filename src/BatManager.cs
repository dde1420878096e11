/*
 * Defines a bat enemy that rolls its stats on init and each turn picks either a melee hit or a
 * ranged effect. CheckAttackRange stores the chosen mode in attackType, and CalcEnemyAttack reads
 * it later, so the range check must run first for the attack to match the current positions.
 */
using System;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using UnityEngine.UI;

public class BatManager : EnemyBaseBlock
{
    [SerializeField]
    private BaseEffect rangeAttackEffect;
    /// <summary>
    /// Holds the mode between CheckAttackRange and CalcEnemyAttack: 1 is the base melee attack and
    /// 2 is the ranged effect.
    /// </summary>
    private int attackType = 1;
        
    private void Start()
    {
    }

    private void Update()
    {
    }

    protected override void OnInit()
    {
        // Unity's integer Random.Range excludes the upper bound, so damage is 7 or 8 and HP is 20
        // to 24.
        DamageOrigin = UnityEngine.Random.Range(7, 9);
        HpOrigin = UnityEngine.Random.Range(20, 25);
        ShieldOrigin = 0;
        ActionPoint = 2;
        AttackRange = 4;
        base.OnInit();
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if (xrange <= 1 && yrange <= 1)
        {
            attackType = 1;
            return true;
        }
        else if (xrange <= AttackRange && yrange <= AttackRange && BattlePosY > Target.BattlePosY)
        {
            attackType = 2;
            return true;
        }
        else
        {
            return false;
        }
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attackType == 1) return base.CalcEnemyAttack(currentAP);
        else
        {
            BlockActiveModel[] model = new BlockActiveModel[1];
            BlockActiveModel block = new BlockActiveModel();
            int dmg = Damage;
            BaseEffect effect = UnityEngine.Object.Instantiate(rangeAttackEffect).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            block.Damage = dmg;
            block.Effect = effect;
            model[0] = block;
            return model;
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_BatDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Bat);
    }
}
