/*
 * Defines a melee enemy with four action points whose every attack deals its current Damage and
 * also queues the serialized sub-effect.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using System;
using UnityEngine;

/// <summary>
/// 老鼠角色
/// </summary>
public class RatManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    [SerializeField]
    private BaseSubEffect subEffect;

    protected override void OnInit()
    {
        // Integer Random.Range excludes the top value, so damage is 6–7 and health 20–24.
        DamageOrigin = UnityEngine.Random.Range(6, 8);
        HpOrigin = UnityEngine.Random.Range(20, 25);
        ShieldOrigin = 0;
        ActionPoint = 4;
        AttackRange = 1;
        base.OnInit();
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        BlockActiveModel[] actions = new BlockActiveModel[1];
        BlockActiveModel action = new BlockActiveModel();
        int dmg = Damage;
        BaseEffect effect = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
        effect.Init(this, this.Target, Blocks);
        action.Damage = dmg;
        action.Effect = effect;
        // The sub-effect gets Param 506 with no delay and Normal source quality; how Param is used
        // is up to the sub-effect itself.
        SubEffectModel subEffect = new SubEffectModel() { Param = 506, RunDelay = 0, SourceQuality = BlockQuality.Normal, SubEffect = this.subEffect };
        action.SubEffects.Add(subEffect);
        actions[0] = action;
        return actions;
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_RatDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Rat);
    }
    void Start()
    {

    }

    void Update()
    {
    }
}
