using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多重打击
/// 有几率连击
/// </summary>
public class DoubleStrikeManager : AttackBaseBlock
{
    /// <summary>
    /// 伤害值
    /// </summary>
    int damage0 = 2;

    /// <summary>
    /// 激活方块
    /// 附带连击前缀，增强后为强化连击
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveBlock()
    {
        // The list starts with the base double attack, and upgrade 1 swaps in the plus version, so
        // there is always one prefix.
        var prefixPower = new List<Assets.Script.Buff.Prefix>
        {
            Assets.Script.Buff.Prefix.DoubleAttack
        };
        if (CurrentUpgrade == 1)
        {
            prefixPower.Clear();
            prefixPower.Add(Assets.Script.Buff.Prefix.DoubleAttackPlus);
        }
        var block = new BlockActiveModel()
        {
            Damage = damage0,
            Prefixs = prefixPower
        };
        return block;
    }

    /// <summary>
    /// 激活测试块
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveTest()
    {
        var block = new BlockActiveModel()
        {
            Damage = damage0
        };
        return block;
    }

    #region 方法实现

    /// <summary>
    /// 获取方块描述
    /// </summary>
    /// <returns></returns>
    public override string GetDesc()
    {
        // These rates are text only and must match the odds wherever the DoubleAttack prefixes are
        // resolved.
        string probability = "20%";
        // Only level 1 shows 40%. Any other level shows 20%.
        if (CurrentUpgrade == 1)
        {
            probability = "40%";
        }
        return string.Format(Local.GetBlockText(BlockText.W_DoubleStrikeDesc), probability);
    }

    #endregion

    /// <summary>
    /// 获取方块名称
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_DoubleStrike);
    }

    /// <summary>
    /// 获取基础描述
    /// </summary>
    /// <returns></returns>
    protected override int GetBasicDescValue()
    {
        return damage0;
    }

    /// <summary>
    /// 设置方块增强信息
    /// </summary>
    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
