/*
 * Restores a fixed amount of HP: 10 at level 0 and 15 at any other level. The battle preview and
 * the real activation both call getresult, so they report the same amount. The description text is
 * empty, and the basic value shown is that same HP amount.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class ExtremPotionManager : PotionBaseBlock
{
 #region "等级相关"
    private int hp0 = 10;
    private int hp1 = 15;
    #endregion
    public override BlockActiveModel ActiveBlock()
    {
        return getresult();
    }

    public override BlockActiveModel ActiveTest()
    {
        return getresult();
    }

    private BlockActiveModel getresult()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                HpRecover = hp0
            };
        }
        return new BlockActiveModel
        {
            HpRecover = hp1
        };
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_ExtremPotion);
    }
    #endregion

    /// <summary>
    /// Returns the same hp0 or hp1 that getresult uses, so the two must change together.
    /// </summary>
    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return hp0;
        return hp1;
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
