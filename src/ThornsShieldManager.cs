/*
 * Gives a fixed shield of 3 plus a self buff whose Tag holds a percentage and whose Round holds
 * its duration. The values are 25% for 3 rounds at level 0, 50% for 3 at level 1 and 75% for 2 at
 * level 2. The preview reports only the shield. GetDesc repeats the same level selection so the
 * text shows the values the buff receives, and both must change together.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class ThornsShieldManager : DefenseBaseBlock
{
    //inspector
    [SerializeField]
    Assets.Script.Buff.BuffBase buff;

    #region "等级参数"
    private int shield = 3;
    private int rate0 = 25;
    private int rate1 = 50;
    private int rate2 = 75;
    private int round0 = 3;
    private int round1 = 3;
    private int round2 = 2;
    #endregion
    public override BlockActiveModel ActiveBlock()
    {
        // Starts from the level 0 values, so any CurrentUpgrade besides 1 and 2 falls back to 25%
        // for 3 rounds.
        int rate=rate0;
        int round=round0;
        if (CurrentUpgrade==1)
        {
            rate = rate1;
            round = round1;
        }
        else if (CurrentUpgrade == 2)
        {
            rate = rate2;
            round = round2;
        }
        // The rate travels in Tag as a whole-number percentage, for example 50 at level 1.
        BuffModel bm = new BuffModel
        {
            Buff = buff,
            BuffTarget = BuffModel.Target.Self,
            Round = round,
            Tag = rate,
        };
        return new BlockActiveModel
        {
            Buffs = new List<BuffModel> { bm },
            Shield = shield,
        };

    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Shield = shield
        };
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        int rate = rate0;
        int round = round0;
        if (CurrentUpgrade == 1)
        {
            rate = rate1;
            round = round1;
        }
        else if (CurrentUpgrade == 2)
        {
            rate = rate2;
            round = round2;
        }
        return string.Format(Local.GetBlockText(BlockText.D_ThornsShieldDesc), rate, round);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_ThornsShield);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        return shield;
    }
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
