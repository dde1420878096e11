/*
 * A coin tile whose value grows over time. Each RunOnReady call adds 1 coin up to 6, or 2 coins up
 * to 8 after the upgrade, and activation pays the amount stored so far. A copy of the coinText
 * prefab sits above the tile on its status canvas and keeps showing the current value.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;
using UnityEngine.UI;

public class MagicCoinManager : CoinBaseBlock
{
    /// <summary>
    /// Starts at 0 and only changes in RunOnReady.
    /// </summary>
    private int coin;
    private int rate0 = 1;
    private int max0 = 6;
    private int rate1 = 2;
    private int max1 = 8;
    [SerializeField]
    private Text coinText;

    protected override void OnInit()
    {
        base.OnInit();
        // Replaces the serialized prefab reference with its own instance, parented to the status
        // canvas 40 units above centre at unit scale.
        coinText = Instantiate(coinText);
        coinText.transform.SetParent(blockStatusCanvas.transform);
        coinText.transform.localPosition = new Vector3(0f, 40f, 0f);
        coinText.transform.localScale = Vector3.one;
        coinText.text = coin.ToString();
    }

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel() { Coin = coin };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel() { Coin = coin };
    }

    public override bool RunOnReady(ref float delay)
    {
        delay = 0f;
        if (CurrentUpgrade == 0)
        {
            // Example at level 1: successive calls give 2, 4, 6, 8, and then the value stays at 8.
            coin += rate0;
            if (coin > max0)
            {
                coin = max0;
            }
        }
        else
        {
            coin += rate1;
            if (coin > max1)
            {
                coin = max1;
            }
        }
        coinText.text = coin.ToString();
        // Always returns false with a zero delay, after updating the stored value and its label.
        return false;
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return string.Format(Local.GetBlockText(BlockText.C_MaginCoinDesc), rate0, max0);
        }
        // Both levels use the same text key, filled with that level's rate and cap.
        return string.Format(Local.GetBlockText(BlockText.C_MaginCoinDesc), rate1, max1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_MagicCoin);
    }

    protected override int GetBasicDescValue()
    {
        return coin;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
