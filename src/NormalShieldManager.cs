/*
 * Gives a flat shield of 2 at level 0 or 4 at any other level, returning the same value from the
 * preview and the real activation. It has no description text. The basic value shown is the shield
 * amount, which GetBasicDescValue must keep matching.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class NormalShieldManager : DefenseBaseBlock{
    #region "等级参数"
    private int shield0 = 2;
    private int shield1 = 4;
    #endregion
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
    /// Returns the same result as ActiveTest; change both together.
    /// </summary>
    public override BlockActiveModel ActiveBlock()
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

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 1
        });
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_NormalShield);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return shield0;
        return shield1;
    }
}
