/*
 * Attack block whose activation deals a fixed 5 damage and passes its effect to the game with a
 * parameter chosen by upgrade level. After the base initialisation, OnInit sets the link rules:
 * only enemies may follow it, LinkFinishMove is on and LinkFinishMax is 1.
 */
using Assets.Script.Common;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Data.Model;

public class DragonBreath : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;

    private int damage = 5;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    protected override void OnInit()
    {
        // base.OnInit runs before the link settings below, so these values are the ones left in
        // place after initialisation.
        base.OnInit();
        LinkNextType = BlockType.EnemyOnly;
        LinkFinishMove = true;
        LinkFinishMax = 1;
    }
    public override BlockActiveModel ActiveBlock()
    {
        // The parameter is passed on to the effect unchanged; level 1 swaps in the second value,
        // and every other level keeps the first.
        int effectParam = 22512;
        if (CurrentUpgrade == 1)
        {
            effectParam = 33513;
        }
        return new BlockActiveModel
        {
            Damage = this.damage,
            Effect = this.effect,
            EffectParam = effectParam,
            EffectQuality = Quality
        };
    }

    /// <summary>
    /// The test result carries only the damage, without effect, parameter or quality.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Damage = 5
        };
    }
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.W_DragonBreathDesc);
        }
        return Local.GetBlockText(BlockText.W_DragonBreathDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_DragonBreath);
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
    protected override int GetBasicDescValue()
    {
        return damage;
    }
}
