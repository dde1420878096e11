/*
 * Gives a shield and a self buff whose kind, Tag and duration depend on three upgrade levels.
 * Level 0 pairs 2 shield with blockBuff (Tag 3, 2 rounds). Level 1 pairs 1 shield with blockBuff
 * (Tag 99, 1 round). Level 2 and above pair 1 shield with obstructBuff (Tag 3, 2 rounds). The
 * preview reports only the shield, and the description shows blocktimes0 at level 0, a fixed text
 * at level 1 and obstructtimes2 otherwise.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class StrongBucklerManager : DefenseBaseBlock
{
    //in Inspector
    [SerializeField]
    Assets.Script.Buff.BuffBase blockBuff;
    [SerializeField]
    Assets.Script.Buff.BuffBase obstructBuff;
    #region "等级参数"
    private int shield0 = 2;
    private int shield1 = 1;
    private int shield2 = 1;
    private int blocktimes0 = 3;
    private int obstructtimes2 = 3;
    #endregion
    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            BuffModel buff = new BuffModel()
            {
                Buff = blockBuff,
                BuffTarget = BuffModel.Target.Self,
                Tag = 3,
                Round = 2
            };
            List<BuffModel> bs = new List<BuffModel>();
            bs.Add(buff);
            return new BlockActiveModel
            {
                Shield = shield0,
                Buffs = bs
            };
        }
        // Level 1 gives one less point of shield than level 0, with a single-round blockBuff and a
        // different Tag.
        if (CurrentUpgrade == 1)
        {
            BuffModel buff = new BuffModel()
            {
                Buff = blockBuff,
                BuffTarget = BuffModel.Target.Self,
                Tag = 99,
                Round = 1
            };
            List<BuffModel> bs = new List<BuffModel>();
            bs.Add(buff);
            return new BlockActiveModel
            {
                Shield = shield1,
                Buffs = bs
            };
        }
        // Any CurrentUpgrade other than 0 or 1 ends here.
        BuffModel buff2 = new BuffModel()
        {
            Buff = obstructBuff,
            BuffTarget = BuffModel.Target.Self,
            Tag = 3,
            Round = 2
        };
        List<BuffModel> bs2 = new List<BuffModel>();
        bs2.Add(buff2);
        return new BlockActiveModel
        {
            Shield = shield2,
            Buffs = bs2
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                Shield = shield0
            };
        }
        if (CurrentUpgrade == 1)
        {
            return new BlockActiveModel
            {
                Shield = shield1
            };
        }
        return new BlockActiveModel
        {
            Shield = shield2
        };
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return string.Format(Local.GetBlockText(BlockText.D_StrongBucklerDesc), blocktimes0);
        if (CurrentUpgrade == 1)
            return Local.GetBlockText(BlockText.D_StrongBucklerDesc1);
        return string.Format(Local.GetBlockText(BlockText.D_StrongBucklerDesc2), obstructtimes2);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_StrongBuckler);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return shield0;
        if (CurrentUpgrade == 1)
            return shield1;
        return shield2;
    }
    /// <summary>
    /// Adds UpgradeNum 1 and 2, the two levels beyond 0 that the three-way branches above handle.
    /// </summary>
    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 1
        });
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 2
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
