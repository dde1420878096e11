/*
 * Defines a coin block whose payout is rolled once in OnInit: a random 0 to 2 coins. At upgrade 1
 * there is a further 20 percent chance of 5 extra. ActiveBlock returns that stored roll.
 * ActiveTest reports 0 instead of the rolled amount. The description formats in coinmin, coinmax
 * and, when upgraded, the extra coin amount.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestionCoinManager : CoinBaseBlock
{
    private int coinmin = 0;
    private int coin0 = 0;
    private int coinmax = 3;

    /// <summary>
    /// A percentage chance out of 100 that the upgraded block adds extraCoin.
    /// </summary>
    private int extraCoinRate = 20;
    private int extraCoin = 5;

    protected override void OnInit()
    {
        // The integer Range excludes its upper bound, so coinmin 0 and coinmax 3 yield 0, 1 or 2.
        coin0 = UnityEngine.Random.Range(coinmin, coinmax);
        if (CurrentUpgrade == 1)
        {
            // Draws 1 to 100. A roll of 20 or less passes, which gives exactly a 20 percent
            // chance. For example, a base roll of 2 plus a hit becomes 7.
            var rand = UnityEngine.Random.Range(1, 101);
            if (rand <= extraCoinRate)
            {
                coin0 += extraCoin;
            }
        }
        // The roll is made before the base init, and CurrentUpgrade is read at that point.
        base.OnInit();
    }

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel()
        {
            Coin = coin0,
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {
            Coin = 0
        };
    }

    public override string GetDesc()
    {
        var desc = string.Format(Local.GetBlockText(BlockText.C_LuckyCoinDesc), coinmin, coinmax);
        if (CurrentUpgrade == 0)
            return desc;
        else
            return desc + string.Format(Local.GetBlockText(BlockText.C_LuckyCoinDesc1), extraCoin);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_LuckyCoin);
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override int GetBasicDescValue()
    {
        return 0;
    }
}
