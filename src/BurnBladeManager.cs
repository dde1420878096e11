/*
 * Attack block that deals 1 damage and applies a burn buff whose strength depends on the upgrade
 * tier. ActiveBlock picks the burn damage and round count for CurrentUpgrade and packs them into a
 * BuffModel aimed at the target. It returns that buff with the hit effect and the TwoTimesWithBurn
 * prefix. GetDesc formats the same tier values into the localized text, and SetUpgrade registers
 * tiers 1 and 2.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 灼痕的剑
/// 造成1点伤害，4回合的2灼烧
/// </summary>
public class BurnBladeManager : AttackBaseBlock
{
    /// <summary>
    /// 攻击后效果
    /// </summary>
    [SerializeField]
    private BaseEffect effect;

    /// <summary>
    /// 状态
    /// </summary>
    [SerializeField]
    private BuffBase buff;

    /// <summary>
    /// 伤害值
    /// </summary>
    int damage = 1;

    /// <summary>
    /// 灼伤值0
    /// </summary>
    int burndamage0 = 2;

    /// <summary>
    /// 灼烧回合数0
    /// </summary>
    int burnround0 = 4;

    /// <summary>
    /// 灼伤值1
    /// </summary>
    int burndamage1 = 1;

    /// <summary>
    /// 灼烧回合数1
    /// </summary>
    int burnround1 = 10;

    /// <summary>
    /// 灼伤值2
    /// </summary>
    int burndamage2 = 4;

    /// <summary>
    /// 灼烧回合数2
    /// </summary>
    int burnround2 = 4;

    /// <summary>
    /// 激活方块
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveBlock()
    {
        // Tier 0 is the default: 2 burn for 4 rounds; tier 1 gives 1 for 10 and tier 2 gives 4 for
        // 4. Any other CurrentUpgrade keeps the tier 0 values.
        int burndamage = burndamage0;
        int burnround = burnround0;
        if (CurrentUpgrade == 1)
        {
            burndamage = burndamage1;
            burnround = burnround1;
        }
        if (CurrentUpgrade == 2)
        {

            burndamage = burndamage2;
            burnround = burnround2;
        }
        // Burn damage travels in the buff's Tag field and the duration in Round.
        BuffModel burn = new BuffModel
        {
            Buff = buff,
            Tag = burndamage,
            BuffTarget = BuffModel.Target.Target,
            Round = burnround
        };
        // The hit effect is tagged with this block's Quality through EffectQuality.
        var block = new BlockActiveModel
        {
            Damage = damage,
            Effect = effect,
            EffectQuality = Quality,
            Buffs = new List<BuffModel> { burn },
            Prefixs = new List<Prefix> { Prefix.TwoTimesWithBurn }
        };
        return block;
    }

    /// <summary>
    /// 激活测试块
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveTest()
    {
        // The test model carries only the base damage, without burn, prefix or effects.
        var block = new BlockActiveModel()
        {
            Damage = damage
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
        // The text takes rounds as the first argument and damage as the second; any upgrade other
        // than 0 or 1 uses the tier 2 text.
        if (CurrentUpgrade == 0)
        {
            return string.Format(Local.GetBlockText(BlockText.W_BurnBladeDesc), burnround0, burndamage0);
        }
        else if (CurrentUpgrade == 1)
        {
            return string.Format(Local.GetBlockText(BlockText.W_BurnBladeDesc), burnround1, burndamage1);
        }
        else
        {
            return string.Format(Local.GetBlockText(BlockText.W_BurnBladeDesc), burnround2, burndamage2);
        }
    }

    #endregion

    /// <summary>
    /// 获取方块名称
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_BurnBlade);
    }

    /// <summary>
    /// 获取基础描述
    /// </summary>
    /// <returns></returns>
    protected override int GetBasicDescValue()
    {
        return damage;
    }

    /// <summary>
    /// 设置方块增强信息
    /// </summary>
    protected override void SetUpgrade()
    {
        // InfoInit creates UpgradeList before calling this, so both entries go into a fresh list.
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 2 });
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
