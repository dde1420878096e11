/*
 * Defines a heavily shielded enemy whose attacks both apply a frozen buff. CheckAttackRange stores
 * in attackType whether the target is adjacent (melee) or lined up on one axis at any distance
 * (frost beam). CalcEnemyAttack then builds the matching action.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System;
using UnityEngine;

/// <summary>
/// 寒冰角色
/// </summary>
public class IceGolemManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    [SerializeField]
    private BuffBase forzenBuffPrefab;
    [SerializeField]
    private Assets.Script.Effect.MainEffect.BaseEffect frostBeamPrefab;

    /// <summary>
    /// 0-近战攻击 1-远程攻击
    /// </summary>
    private int attackType = 0;

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(20, 25);
        HpOrigin = UnityEngine.Random.Range(70, 80);
        ShieldOrigin = 60;
        ActionPoint = 2;
        AttackRange = 1;
        base.OnInit();
        // Assigned after base.OnInit, so it replaces any MoveSpeed the base initialisation sets.
        MoveSpeed = Global.EnemyMoveSpeed * 2;
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if (xrange <= AttackRange && yrange <= AttackRange)
        {
            attackType = 0;
            return true;
        }
        else if (xdir != 0 && ydir == 0)
        {
            attackType = 1;
            return true;
        }
        else if (xdir == 0 && ydir != 0)
        {
            attackType = 1;
            return true;
        }
        return false;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attackType == 0)
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            BaseEffect effect = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
            effect.Init(this, this.Target, Blocks);
            action.Damage = Damage;
            action.Effect = effect;
            actions[0] = action;
            BuffBase buff = Instantiate(this.forzenBuffPrefab).GetComponent<BuffBase>();
            // Melee deals Damage and adds the frozen buff with Tag 10 for 5 rounds.
            BuffModel buffData = new BuffModel() { Buff = buff, BuffTarget = Assets.Script.Data.Model.BuffModel.Target.Target, Tag = 10, Round = 5 };
            action.Buffs.Add(buffData);
            return actions;
        }
        else
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            BaseEffect effect = Instantiate(this.frostBeamPrefab).GetComponent<BaseEffect>();
            effect.Init(this, this.Target, Blocks);
            // The beam doubles Damage and gives the same buff Tag 25.
            action.Damage = Damage * 2;
            action.Effect = effect;
            BuffBase buff = Instantiate(this.forzenBuffPrefab).GetComponent<BuffBase>();
            BuffModel buffData = new BuffModel() { Buff = buff, BuffTarget = Assets.Script.Data.Model.BuffModel.Target.Target, Tag = 25, Round = 5 };
            action.Buffs.Add(buffData);
            actions[0] = action;
            return actions;
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_IceGolemDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_IceGolem);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
