using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 死亡投掷
/// 特殊的攻击
/// 距离自己3格距离的目标睡眠2回合 直接造成5点伤害
/// </summary>
public class DeadlyThrowManager : AttackBaseBlock
{
    /// <summary>
    /// 激活特效
    /// </summary>
    [SerializeField]
    private BaseEffect effect;

    /// <summary>
    /// 睡眠状态
    /// </summary>
    [SerializeField]
    private BuffBase stunBuff;

    /// <summary>
    /// 0伤害
    /// </summary>
    int damage0 = 5;

    /// <summary>
    /// 1伤害
    /// </summary>
    int damage1 = 8;

    /// <summary>
    /// 攻击的初始化
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        LinkNextType = BlockType.EnemyOnly;
        // Linking must end at this block, and at most one target can follow within 3 cells.
        LinkFinishMove = true;
        LinkFinishMax = 1;
        LinkRange = 3;
        // The handlers are added at init and removed when this block is destroyed.
        Battle_Manager.OnLinkChange += Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver += Battle_Manager_OnLinkOver;
    }

    /// <summary>
    /// 匹配结束
    /// </summary>
    /// <param name="currentSelect"></param>
    private void Battle_Manager_OnLinkOver(BaseBlock currentSelect)
    {
        HideRange();
    }

    /// <summary>
    /// 匹配事件
    /// </summary>
    /// <param name="currentSelect"></param>
    private void Battle_Manager_OnLinkChange(BaseBlock currentSelect)
    {
        // The range shows only while this block is the current selection, and any other selection
        // hides it.
        if (currentSelect.BlockKey == BlockKey)
        {
            ShowRange(LinkRange);
        }
        else
        {
            HideRange();
        }
    }

    /// <summary>
    /// 激活方块
    /// 转换伤害
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveBlock()
    {
        // All damage stored so far in this combat becomes health damage and plain damage resets to
        // 0, before this throw adds its own.
        GameManager.Instance.PlayerInfo.CombatInfo.HealthDamage += GameManager.Instance.PlayerInfo.CombatInfo.Damage;
        GameManager.Instance.PlayerInfo.CombatInfo.Damage = 0;
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                HealthDamage = damage0,
                Effect = effect,
                RangeEffect = effect
            };
        }
        else
        {
            // The upgrade adds a stun that lasts 2 rounds. Its Tag stays 0 because the stun has no
            // strength.
            BuffModel stun = new BuffModel
            {
                Buff = stunBuff,
                BuffTarget = BuffModel.Target.Target,
                Round = 2,
                Tag = 0
            };
            var block = new BlockActiveModel
            {
                HealthDamage = damage1,
                Effect = effect,
                RangeEffect = effect,
                Buffs = new List<BuffModel> { stun }
            };
            return block;
        }
    }

    /// <summary>
    /// 激活测试块
    /// </summary>
    /// <returns></returns>
    public override BlockActiveModel ActiveTest()
    {
        // The test reports the throw's damage as normal Damage, though activation deals
        // HealthDamage.
        var block = new BlockActiveModel()
        {
            Damage = getDamage()
        };
        return block;
    }

    /// <summary>
    /// 获取描述里的伤害值
    /// </summary>
    /// <returns></returns>
    private int getDamage()
    {
        // Every level above 0 uses 8 damage, and level 0 uses 5.
        if (CurrentUpgrade == 0)
        {
            return damage0;
        }
        else
        {
            return damage1;
        }
    }

    #region 方法实现

    /// <summary>
    /// 获取方块描述
    /// </summary>
    /// <returns></returns>
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.W_DeadlyThrowDesc);
        }
        else
        {
            return Local.GetBlockText(BlockText.W_DeadlyThrowDesc1);
        }
    }

    #endregion

    /// <summary>
    /// 获取方块名称
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_DeadlyThrow);
    }

    /// <summary>
    /// 获取基础描述
    /// </summary>
    /// <returns></returns>
    protected override int GetBasicDescValue()
    {
        return getDamage();
    }

    /// <summary>
    /// 设置方块增强信息
    /// </summary>
    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }

    void OnDestroy()
    {
        Battle_Manager.OnLinkChange -= Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver -= Battle_Manager_OnLinkOver;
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
