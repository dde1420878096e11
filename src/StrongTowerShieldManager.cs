/*
 * Gives a fixed shield of 5 and places obstructBuff on the player with Tag 99, lasting 2 rounds at
 * level 0 or 4 rounds at level 1. The preview reports only the shield. The description is filled
 * with the same round count the activation uses.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class StrongTowerShieldManager : DefenseBaseBlock
{
    //in Inspector
    [UnityEngine.SerializeField]
    BuffBase obstructBuff;
    #region "等级参数"
    private int shield = 5;
    private int rounds0 = 2;
    private int rounds1 = 4;
    #endregion
    public override BlockActiveModel ActiveBlock()
    {
        var rounds = rounds0;
        // Only CurrentUpgrade 1 selects rounds1; any other value keeps 2 rounds, in both
        // ActiveBlock and GetDesc.
        if (CurrentUpgrade == 1)
            rounds = rounds1;
        BuffModel buff = new BuffModel()
        {
            Buff = obstructBuff,
            BuffTarget = BuffModel.Target.Self,
            Tag = 99,
            Round = rounds
        };
        // A new list is built on each call, so each result holds its own buff list.
        List<BuffModel> bs = new List<BuffModel>();
        bs.Add(buff);
        return new BlockActiveModel
        {
            Shield = shield,
            Buffs = bs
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
        var rounds = rounds0;
        if (CurrentUpgrade == 1)
            rounds = rounds1;
        return string.Format(Local.GetBlockText(BlockText.D_StrongTowerShieldDesc), rounds);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_StrongTowerShield);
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
