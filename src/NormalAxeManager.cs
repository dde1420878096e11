/*
 * Attack block with three levels and no effect. Its damage is 3 at level 0, 5 at level 1, and at
 * level 2 a value rolled once per block. OnInit draws damage2 before the base initialisation, so
 * the rolled value stays fixed for the life of the block and is used by both the test and the
 * activation.
 */
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Data.Model;
using Assets.Script.Common;

public class NormalAxeManager : AttackBaseBlock
{
    private int damage0 = 3;
    private int damage1 = 5;
    private int damage2min = 4;
    private int damage2max = 7;
    private int damage2;

    protected override void OnInit()
    {
        // Random.Range with int bounds excludes the upper bound, so the +1 makes 7 reachable: the
        // roll is 4 to 7 inclusive.
        damage2 = UnityEngine.Random.Range(damage2min, damage2max+1);
        base.OnInit();
    }

    public override BlockActiveModel ActiveTest()
    {
        return getDamage();
    }

    public override BlockActiveModel ActiveBlock()
    {
        return getDamage();
    }
    private BlockActiveModel getDamage()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel { Damage = damage0 };
        }
        if (CurrentUpgrade == 1)
        {
            return new BlockActiveModel { Damage = damage1 };
        }
        // Any level above 1 returns the rolled damage2.
        return new BlockActiveModel { Damage = damage2 };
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
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 2 });
    }
	
    public override string GetDesc ()
    {
        if (CurrentUpgrade == 2)
        {
            // Only level 2 has description text, giving the range as a bonus over damage0: 4 - 3 =
            // 1 and 7 - 3 = 4. Other levels return an empty string.
            return string.Format(Local.GetBlockText(BlockText.W_NormalAxeDesc2), damage2min - damage0, damage2max - damage0);
        }
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_NormalAxe);
    }
    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return damage0;
        if (CurrentUpgrade == 1)
            return damage1;
        // Level 2 reports damage0, which matches the description's bonus range built on damage0.
        return damage0;
    }


}
