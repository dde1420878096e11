/*
 * Defines a potion that heals right away and also places healbuff on its user for three rounds.
 * Both the heal and the buff's restore value go from 1 to 2 when upgraded.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

public class RestorePotionManager : PotionBaseBlock
{
    [SerializeField]
    public BuffBase healbuff;

    private int heal0 = 1;
    private int heal1 = 2;
    private int resotre0 = 1;
    private int restore1 = 2;
    private void Start()
    {
    }
    private void Update()
    {
    }

    public override BlockActiveModel ActiveBlock()
    {
        // Upgrade level 1 picks heal1 and restore1; any other level keeps the base values. The
        // buff targets Self for three rounds and carries the restore amount as its Tag.
        int restore = resotre0;
        int heal = heal0;
        if (CurrentUpgrade == 1)
        {
            restore = restore1;
            heal = heal1;
        }
        BuffModel buff = new BuffModel
        {
            Buff = healbuff,
            BuffTarget = BuffModel.Target.Self,
            Round = 3,
            Tag = restore
        };
        return new BlockActiveModel { HpRecover = heal, Buffs = new List<BuffModel> { buff } };
    }

    public override BlockActiveModel ActiveTest()
    {
        // The test result holds only the immediate heal, without the buff, and treats every
        // nonzero level as upgraded.
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel { HpRecover = heal0 };
        }
        else
        {
            return new BlockActiveModel { HpRecover = heal1 };
        }
    }

    public override string GetDesc()
    {
        int restore = resotre0;
        if (CurrentUpgrade == 1)
        {
            restore = restore1;
        }

        // The description shows the buff's restore value, while GetBasicDescValue returns the
        // instant heal.
        return string.Format(Local.GetBlockText(BlockText.H_RestorePotionDesc), restore);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_RestorePotion);
    }

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
        {
            return heal0;
        }
        else
        {
            return heal1;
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
