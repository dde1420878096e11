/*
 * The basic coin tile. Activation and the test preview both give 1 coin, or 2 once its single
 * upgrade is applied, and it returns no description text of its own.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class GoldCoinManager : CoinBaseBlock
{
    private int coin0 = 1;
    private int coin1 = 2;

    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel() { Coin = coin0 };
        }
        return new BlockActiveModel() { Coin = coin1 };
    }

    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel() { Coin = coin0 };
        }
        return new BlockActiveModel() { Coin = coin1 };
    }

    protected override void SetUpgrade()
    {
        // Only one upgrade entry is added, and every method here treats any non-zero
        // CurrentUpgrade as the upgraded amount.
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
    }

    public override string GetDesc()
    {
        return string.Empty;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_Coin);
    }

    protected override int GetBasicDescValue()
    {
        // Returns the same per-level amount that ActiveBlock pays.
        if (CurrentUpgrade == 0)
        {
            return coin0;
        }
        return coin1;
    }
}
