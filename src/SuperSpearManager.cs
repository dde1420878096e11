/*
 * Attack block that ends a link on an enemy and hits with Epic effect quality regardless of its
 * own quality. At level 0 it deals 5 damage; at any other level it deals 10 and also puts a burn
 * buff on the target for 4 rounds. OnInit sets the link rules after the base initialisation.
 */
using System.Collections.Generic;
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Main;
using Assets.Script.Data.Model;
using Assets.Script.Common;

public class SuperSpearManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;
    [SerializeField]
    private BuffBase burnBuff;
    private int damage0 = 5;
    private int damage1 = 10;

    protected override void OnInit()
    {
        base.OnInit();
        LinkNextType = BlockType.EnemyOnly;
        LinkFinishMove = true;
        LinkFinishMax = 1;
    }
    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            // Effect quality is fixed at Epic here instead of using this block's Quality.
            return new BlockActiveModel
            {
                Damage = damage0,
                Effect = effect,
                EffectQuality = BlockQuality.Epic
            };
        }

        // Buff settings: Tag 2, applied to the target of the hit, lasting 4 rounds; the buff
        // component comes from the serialized burnBuff field.
        BuffModel buff = new BuffModel
        {
            Buff = burnBuff,
            Tag = 2,
            BuffTarget = BuffModel.Target.Target,
            Round = 4
        };

        return new BlockActiveModel
        {
            Damage = damage1,
            Effect = effect,
            EffectQuality = BlockQuality.Epic,
            Buffs = new List<BuffModel> { buff }
        };
    }
    /// <summary>
    /// Same level split as ActiveBlock, returning damage only.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                Damage = damage0
            };
        }
        return new BlockActiveModel
        {
            Damage = damage1
        };

    }
    public override string GetDesc()
    {
        if(CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.W_SuperSpearDesc);
        }
        return Local.GetBlockText(BlockText.W_SuperSpearDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_SuperSpear);
    }
    protected override int GetBasicDescValue()
    {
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

    void Start()
    {

    }

    void Update()
    {

    }
}
