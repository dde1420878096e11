/*
 * Attack block with two upgrade levels. Its activation deals small damage and tags the hit with
 * the FatAttack prefix; the upgraded level uses more damage and the FatAttackPlus prefix.
 * getDamage picks the damage for tests and for the description value, while ActiveBlock repeats
 * the same level choice inline.
 */
using System.Collections.Generic;
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Common;
using Assets.Script.Buff;

public class FatAttackManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;
    private int damage0 = 2;
    private int damage1 = 3;

    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                Damage = damage0,
                Effect = effect,
                Prefixs = new List<Prefix> { Prefix.FatAttack }
            };
        }
        return new BlockActiveModel
        {
            Damage = damage1,
            Effect = effect,
            Prefixs = new List<Prefix> { Prefix.FatAttackPlus }
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Damage = getDamage()
        };
    }
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            // The description template gets "50" at level 0 and "100" otherwise; these are fixed
            // strings and are not read from the prefixes.
            return string.Format(Local.GetBlockText(BlockText.W_FatAttackDesc), "50");
        }
        return string.Format(Local.GetBlockText(BlockText.W_FatAttackDesc), "100");
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_FatAttack);
    }
    protected override int GetBasicDescValue()
    {
        return getDamage();
    }
    private int getDamage()
    {
        // Any level other than 0 returns damage1 (3).
        if (CurrentUpgrade == 0)
        {
            return damage0;
        }
        return damage1;
    }
    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
}
