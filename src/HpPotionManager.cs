/*
 * Defines a potion block that restores 2 HP, or 4 once upgraded. ActiveTest and ActiveBlock both
 * use getresult, so the tested result and the applied result always agree.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class HpPotionManager : PotionBaseBlock
{
    private int hp0 = 2;
    private int hp1 = 4;
    private void Start()
    {
    }
    private void Update()
    {
    }

    public override BlockActiveModel ActiveTest()
    {
        return getresult();
    }

    public override BlockActiveModel ActiveBlock()
    {
        return getresult();
    }

    private BlockActiveModel getresult()
    {
        // Any upgrade level other than 0 gives hp1.
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel { HpRecover = hp0 };
        }
        else
        {
            return new BlockActiveModel { HpRecover = hp1 };
        }
    }

    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
    }

    public override string GetDesc()
    {
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_Potion);
    }

    protected override int GetBasicDescValue()
    {
        // Returns the same amounts getresult heals, keeping this value in step with the actual
        // recovery.
        if (CurrentUpgrade == 0)
        {
            return hp0;
        }
        else
        {
            return hp1;
        }
    }
}
