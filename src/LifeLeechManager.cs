/*
 * Attack block that deals small damage and attaches a sub effect that runs with no delay, with a
 * parameter chosen by the upgrade level. The leech percentages only feed the description text. The
 * activation itself passes the damage, the main effect, and the sub effect with its parameter.
 */
using System.Collections.Generic;
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Buff;

public class LifeLeechManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;
    [SerializeField]
    private BaseSubEffect leectEffect;
    private int damage0 = 2;
    private int damage1 = 3;
    /// <summary>
    /// Percent shown in the description: 5 at level 0 and 10 at level 1.
    /// </summary>
    private int leechrate0 = 5;
    private int leechrate1 = 10;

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
        int effectParam = 5106;
        // Level 1 takes damage1 and the second parameter; every other level goes to the else
        // branch, which sets both back to their level 0 values.
        if (CurrentUpgrade == 1)
        {
            damage = damage1;
            effectParam = 10110;
        }
        else
        {
            damage = damage0;
            effectParam = 5106;
        }
        SubEffectModel mix = new SubEffectModel
        {
            Param = effectParam,
            RunDelay = 0,
            SourceQuality = Quality,
            SubEffect = this.leectEffect
        };
        return new BlockActiveModel
        {
            Damage = damage,
            Effect = this.effect,
            SubEffects = new List<SubEffectModel> { mix },
        };
    }

    /// <summary>
    /// The test result mirrors ActiveBlock's damage choice, without effects.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        int damage = damage0;
        if (CurrentUpgrade == 1)
        {
            damage = damage1;
        }
        return new BlockActiveModel { Damage = damage };
    }
	
    public override string GetDesc ()
    {
        int rate = leechrate0;
        if (CurrentUpgrade == 1)
        {
            rate = leechrate1;
        }
        return string.Format(Local.GetBlockText(BlockText.W_LifeLeechDesc), rate);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_LifeLeech);
    }
    protected override int GetBasicDescValue()
    {
        // Any level other than 0 reports damage1 here, while ActiveBlock uses damage1 only at
        // level 1.
        if (CurrentUpgrade == 0)
        {
            return damage0;
        }
        return damage1;
    }
    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
}
