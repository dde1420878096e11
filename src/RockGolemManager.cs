/*
 * Defines a melee enemy that only sets its stats (20–24 damage, 50–59 health, a fixed shield of
 * 50, double the global enemy move speed) and inherits all behaviour from EnemyBaseBlock.
 */
using Assets.Script.Common;
using System;
using UnityEngine;

/// <summary>
/// 岩石角色
/// </summary>
public class RockGolemManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(20, 25);
        HpOrigin = UnityEngine.Random.Range(50, 60);
        ShieldOrigin = 50;
        ActionPoint = 2;
        AttackRange = 1;
        base.OnInit();
        MoveSpeed = Global.EnemyMoveSpeed * 2;
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_RockGolemDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_RockGolem);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
