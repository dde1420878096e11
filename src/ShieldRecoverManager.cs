/*
 * Grants a shield and heals on activation: 1 of each at level 0 and 2 of each at other levels. The
 * preview reports only the shield, so the HP part appears only in the real result. The description
 * is filled with the HP amount, while the basic value shown is the shield.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class ShieldRecoverManager : DefenseBaseBlock
{
    #region "等级参数"
    private int shield0 = 1;
    private int hp0 = 1;

    private int shield1 = 2;
    private int hp1 = 2;
    #endregion
    public override BlockActiveModel ActiveBlock()
    {
        return getresult();
    }

    /// <summary>
    /// Omits HpRecover, which getresult adds for the real activation.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                Shield = shield0
            };
        }
        return new BlockActiveModel
        {
            Shield = shield1
        };
    }

    /// <summary>
    /// Shield and HP come from the same level, so shield0 pairs with hp0 and shield1 with hp1.
    /// </summary>
    private BlockActiveModel getresult()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                HpRecover = hp0,
                Shield = shield0
            };
        }
        return new BlockActiveModel
        {
            HpRecover = hp1,
            Shield = shield1
        };
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return string.Format(Local.GetBlockText(BlockText.D_ShieldRecoverDesc), hp0);
        return string.Format(Local.GetBlockText(BlockText.D_ShieldRecoverDesc), hp1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_ShieldRecover);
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
        if (CurrentUpgrade == 0)
            return shield0;
        return shield1;
    }
}
