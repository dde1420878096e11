namespace Assets.Script.Common
{
    /// <summary>
    /// Block attributes, named in the block info by Local.GetBlockAttrText. A Fixed block keeps its
    /// cell while the other blocks fall to fill the gaps (BattleBlockManager).
    /// </summary>
    public enum BlockAttr
    {
        FinishingMove,
        Fixed
    }
}
