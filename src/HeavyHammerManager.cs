/*
 * Attack block with three levels (0, 1, 2) whose hit also carries a shield damage rate.
 * ActiveBlock, getDamage, GetDesc and GetBasicDescValue each pick their values from the same level
 * table on their own, so a change to one level's numbers has to be made in each of them.
 */
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Data.Model;
using Assets.Script.Common;

public class HeavyHammerManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;
    /// <summary>
    /// Levels map to damage0..damage2 and rate1..rate3: level 0 gives 2 damage and 0.1, level 1
    /// gives 2 and 0.2, level 2 gives 4 and 0.1.
    /// </summary>
    private int damage0 = 2;
    private int damage1 = 2;
    private int damage2 = 4;
    private float rate1 = 0.1f;
    private float rate2 = 0.2f;
    private float rate3 = 0.1f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override BlockActiveModel ActiveBlock()
    {
        int damage = damage0;
        float rate = rate1;
        // Levels are checked with separate ifs, so a level above 2 keeps the level 0 values here,
        // while getDamage would return damage2 for it.
        if (CurrentUpgrade == 1)
        {
            damage = damage1;
            rate = rate2;
        }
        if (CurrentUpgrade == 2)
        {
            damage = damage2;
            rate = rate3;
        }
        return new BlockActiveModel
        {
            Damage = damage,
            ShieldDamageRate = rate,
            Effect = this.effect
        };
    }

    public override BlockActiveModel ActiveTest()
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
        return new BlockActiveModel { Damage = damage2 };
    }
	
    public override string GetDesc ()
    {
        float rate = rate1;
        if (CurrentUpgrade == 1)
        {
            rate = rate2;
        }
        if (CurrentUpgrade == 2)
        {
            rate = rate3;
        }
        // The rate is shown as a whole percent, truncated by the int cast: 0.2 becomes 20.
        return string.Format(Local.GetBlockText(BlockText.W_HeavyHammerDesc), (int)(rate*100));
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_HeavyHammer);
    }
    protected override int GetBasicDescValue()
    {
        int damage = damage0;
        if (CurrentUpgrade == 1)
        {
            damage = damage1;
        }
        if (CurrentUpgrade == 2)
        {
            damage = damage2;
        }

        return damage;
    }
    protected override void SetUpgrade()
    {
        // Two upgrades are registered, for levels 1 and 2.
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 2 });
    }
}
