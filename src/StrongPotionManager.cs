/*
 * Defines a potion block that restores 5 HP, or 8 once upgraded. ActiveBlock and ActiveTest both
 * call getresult, so the tested result and the applied result are the same.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class StrongPotionManager : PotionBaseBlock
{
    private int hp0 = 5;
    private int hp1 = 8;

    private void Start()
    {
    }

    private void Update()
    {
    }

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
        // Level 0 heals hp0; every other level heals hp1.
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel { HpRecover = hp0 };
        }
        else
        {
            return new BlockActiveModel { HpRecover = hp1 };
        }
    }

    public override string GetDesc()
    {
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_StrongPotion);
    }

    protected override int GetBasicDescValue()
    {
        // Mirrors the amounts in getresult, so this value matches the actual heal, for example 8
        // at an upgraded level.
        if (CurrentUpgrade == 0)
        {
            return hp0;
        }
        else
        {
            return hp1;
        }
    }

    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
    }
}
