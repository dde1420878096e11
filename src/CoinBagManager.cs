using Assets.Script.Block.Base;
using UnityEngine;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Main;

/// <summary>
/// Coin block with only text of its own; its coin value and activation come from CoinBaseBlock.
/// </summary>
public class CoinBagManager : CoinBaseBlock
{
    public override string GetDesc()
    {
        return Local.GetBlockText(BlockText.C_CoinBagDesc);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_CoinBag);
    }
}
