/*
 * Attack block dealing 1 damage per hit that relies on a prefix for multiple hits: TwoTimesAttack
 * at level 0 and ThreeTimesAttack at level 1. The description receives the hit count as the text
 * "2" or "3", which is chosen separately from the prefix.
 */
using System.Collections.Generic;
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Data.Model;
using Assets.Script.Buff;

public class SharpStrikeManager : AttackBaseBlock
{
    private int damage = 1;
   
    public override BlockActiveModel ActiveBlock()
    {
        return getDamage();
    }

    public override BlockActiveModel ActiveTest()
    {
        // The test result shows the per-hit damage only, not multiplied by the hit count.
        return new BlockActiveModel
        {
            Damage = damage
        };
    }
    private BlockActiveModel getDamage()
    {
        // Starts with the level 0 prefix and replaces it in place for level 1, so the list always
        // holds exactly one prefix.
        List<Prefix> prefixs = new List<Prefix> { Prefix.TwoTimesAttack };
        if (CurrentUpgrade == 1)
        {
            prefixs.Clear();
            prefixs.Add(Prefix.ThreeTimesAttack);
        }
        return new BlockActiveModel { Damage = damage, Prefixs = prefixs };
    }
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return string.Format(Assets.Script.Common.Local.GetBlockText(Assets.Script.Common.BlockText.W_SharpStrikeDesc), "2");
        }
        return string.Format(Assets.Script.Common.Local.GetBlockText(Assets.Script.Common.BlockText.W_SharpStrikeDesc), "3");
    }

    public override string GetName()
    {
        return Assets.Script.Common.Local.GetBlockText(Assets.Script.Common.BlockText.W_SharpStrike);
    }
    
    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
    protected override int GetBasicDescValue()
    {
        return damage;
    }
}
