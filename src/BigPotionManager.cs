/*
 * Heals the player by a share of their missing HP plus a flat point when the block activates,
 * while the battle preview reports only the flat point. CurrentUpgrade picks the 5% rate at level
 * 0 and the 10% rate at any other level. The same choice sets the percentage shown in the
 * description, computed as rate times 100.
 */
using System;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;

public class BigPotionManager : PotionBaseBlock
{
    private int heal = 1;
    private float rate0 = 0.05f;
    private float rate1 = 0.1f;

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel
        {
            HpRecover = getRealRate()
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            HpRecover = heal
        };
    }

    /// <summary>
    /// Multiplies missing HP by the rate, rounds to nearest with Convert.ToInt16, raises a result
    /// below 1 to 1, then adds heal. Example: 40 HP missing at 10% gives 4 and returns 5. At full
    /// HP the product is 0, which is raised to 1, so it returns 2. The product must fit in a short
    /// or Convert throws.
    /// </summary>
    private int getRealRate()
    {
        float realRate = 0;
        if (CurrentUpgrade == 0)
            realRate = rate0;
        else
            realRate = rate1;
        var num = 0;
        num = Convert.ToInt16((GameManager.Instance.PlayerInfo.HpMax - GameManager.Instance.PlayerInfo.CurrentHp) * realRate);
        if (num < 1)
            num = 1;
        return num+heal;
    }
    private int getTestRate()
    {
        float realRate = 0;
        if (CurrentUpgrade == 0)
            realRate = rate0;
        else
            realRate = rate1;
        var num = 0;
        // Works like getRealRate, but first subtracts the HpRecover already recorded in
        // Battle_Manager.ActiveTestResult before applying the rate, and adds no flat heal.
        num = Convert.ToInt16((GameManager.Instance.PlayerInfo.HpMax - GameManager.Instance.PlayerInfo.CurrentHp
            - Battle_Manager.ActiveTestResult.HpRecover) * realRate);
        if (num < 1)
            num = 1;
        return num;
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return string.Format(Local.GetBlockText(BlockText.H_BigPotionDesc), Convert.ToInt16(rate0 * 100));
        return string.Format(Local.GetBlockText(BlockText.H_BigPotionDesc), Convert.ToInt16(rate1 * 100));
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_BigPotion);
    }
    #endregion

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

    protected override int GetBasicDescValue()
    {
        return heal;
    }
}
