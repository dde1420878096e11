/*
 * Attack block that deals 2 damage and attaches one sub effect alongside its main effect. The sub
 * effect runs 0.1 s after the main one and inherits this block's quality. Its parameter depends on
 * the upgrade level.
 */
using System.Collections.Generic;
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Data.Model;
using Assets.Script.Common;

public class FireNovaSwordManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;
    [SerializeField]
    private BaseSubEffect subeffect;

    private int damage = 2;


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
        // The parameter is passed to the sub effect unchanged; level 1 uses the second value, and
        // any other level uses the first.
        int effect2Param = 11142;
        if (CurrentUpgrade == 1)
        {
            effect2Param = 12142;
        }

        SubEffectModel mix = new SubEffectModel
        {
            Param = effect2Param,
            RunDelay = 0.1f,
            SourceQuality = Quality,
            SubEffect = subeffect
        };

        // Damage does not change with upgrades; only the sub effect parameter and the description
        // text do.
        return new BlockActiveModel
        {
            Damage = this.damage,
            Effect = this.effect,
            SubEffects = new List<SubEffectModel> { mix },
            EffectQuality = Quality,
        };
    }

    /// <summary>
    /// The test result carries damage only, with no main or sub effect.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Damage = this.damage
        };
    }
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.W_FireNovaDesc);
        }
        return Local.GetBlockText(BlockText.W_FireNovaDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_FireNova);
    }
    protected override int GetBasicDescValue()
    {
        return damage;
    }
    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
}
