/*
 * Attack block whose damage rises when the player can pay a coin. ActiveBlock checks the combined
 * combat and stored coin count. If the count is at least 1, it adds the tier's bonus damage and
 * reports the cost as a negative Coin value on the returned BlockActiveModel. The coin sub-effect
 * is attached whatever the balance.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 币币之剑
/// 如果有足够的币币 消耗1个币*伤害2/4
/// </summary>
public class CoinSwordManager : AttackBaseBlock
{
    /// <summary>
    /// 花钱特效
    /// </summary>
    [SerializeField]
    private BaseSubEffect coinEffect;

    /// <summary>
    /// 激活后的效果
    /// </summary>
    [SerializeField]
    private BaseEffect effect;

    /// <summary>
    /// 普通伤害
    /// </summary>
    int damage = 2;

    /// <summary>
    /// 消费币的数量1
    /// </summary>
    int coinSpend1 = 1;

    /// <summary>
    /// 额外伤害1
    /// </summary>
    int damageAdd1 = 2;

    /// <summary>
    /// 消费币的数量2
    /// </summary>
    int coinSpend2 = 1;

    /// <summary>
    /// 额外伤害2
    /// </summary>
    int damageAdd2 = 4;

    /// <summary>
    /// 激活方块
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveBlock()
    {
        // This sub-effect is built and attached even when no coin is spent.
        SubEffectModel sub = new SubEffectModel
        {
            Param = 0,
            RunDelay = 0,
            SourceQuality = Quality,
            SubEffect = coinEffect
        };
        var damageValue = damage;
        int needSpend = 0;
        // Combat coins and stored coins are summed and compared with 1. Tier 0 with one coin
        // returns Damage 4 and Coin -1; with no coins it returns Damage 2 and Coin 0.
        if (GameManager.Instance.PlayerInfo.CombatInfo.Coin +
            GameManager.Instance.PlayerInfo.Coin >= 1)
        {
            // Upgrade 0 uses the first pair; any other upgrade uses the second, giving 2 + 4 = 6
            // damage.
            if (CurrentUpgrade == 0)
            {
                damageValue += damageAdd1;
                needSpend = -coinSpend1;

            }
            else
            {
                damageValue += damageAdd2;
                needSpend = -coinSpend2;
            }
        }

        var block = new BlockActiveModel
        {
            Damage = damageValue,
            Coin = needSpend,
            Effect = effect,
            SubEffects = new List<SubEffectModel> { sub }
        };

        return block;
    }

    /// <summary>
    /// 激活测试块
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveTest()
    {
        // Tests report the base 2 damage without the coin bonus.
        var block = new BlockActiveModel()
        {
            Damage = damage
        };
        return block;
    }

    #region 方法实现

    public override string GetDesc()
    {
        // Upgrade 0 formats spend 1 and bonus 2; any other tier formats 1 and 4.
        if (CurrentUpgrade == 0)
        {
            return string.Format(Local.GetBlockText(BlockText.W_CoinSwordDesc), coinSpend1, damageAdd1);
        }
        else
        {
            return string.Format(Local.GetBlockText(BlockText.W_CoinSwordDesc), coinSpend2, damageAdd2);
        }
    }

    #endregion

    /// <summary>
    /// 获取方块名称
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_CoinSword);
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
        // Only one upgrade tier is registered, matching the two branches in ActiveBlock.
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
