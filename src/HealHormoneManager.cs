/*
 * Heals one point at once and attaches delayHealBuff to the player for 3 rounds. The buff's Tag
 * carries an amount equal to 10% of maximum HP at level 0 or 20% at level 1. The preview reports
 * only the immediate point, and the description shows the round count and the percentage.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class HealHormoneManager : PotionBaseBlock
{
    //inspector
    [SerializeField]
    public Assets.Script.Buff.BuffBase delayHealBuff;
    #region "等级相关参数"
    private int round = 3;
    private int rate0 = 10;
    private int rate1 = 20;
    private int heal = 1;

    #endregion

    public override BlockActiveModel ActiveBlock()
    {
        var rate = rate0;
        // Only CurrentUpgrade 1 switches to rate1; any other value keeps rate0, here and in
        // GetDesc.
        if (CurrentUpgrade == 1)
            rate = rate1;
        // Dividing by 100f keeps the division in floating point, and the int cast truncates the
        // result. Example: HpMax 45 gives 4 at 10% and 9 at 20%.
        var num = (int)(GameManager.Instance.PlayerInfo.HpMax * (rate / 100f));
        BuffModel buff = new BuffModel
        {
            Buff=delayHealBuff,
            BuffTarget=BuffModel.Target.Self,
            Round=3,
            Tag=num,
        };
        return new BlockActiveModel
        {
            Buffs = new List<BuffModel> { buff},
            HpRecover=heal
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            HpRecover=heal
        };
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        var rate = rate0;
        if (CurrentUpgrade == 1)
            rate = rate1;
        return string.Format(Local.GetBlockText(BlockText.H_DelayHealPotionDesc), round, rate);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_RestorePotion);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        return heal;
    }
    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 1
        });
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
