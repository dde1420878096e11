/*
 * Implements a boss enemy that caps every hit it takes at damageMax and escalates through health
 * thresholds at 75%, 50% and 25%. On the first check past a threshold, CheckAttackRange picks
 * frost-stone placement (attackType 3, with bigNum stones). On a later check it picks the stone
 * explosion (attackType 4), and otherwise it falls back to a melee bite or a ranged frost ball.
 * CalcEnemyAttack turns the stored attackType into one action, and the explosion effect calls back
 * into Effect_OnFirstShow, which reads bigNum to choose the banner text.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 霜龙角色
/// </summary>
public class FrostDragonManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    public FrostShieldBuffScript frostShieldBuffPrefab;

    public Assets.Script.Effect.MainEffect.BaseEffect frostBallPrefab;

    public Assets.Script.Buff.BuffBase forzenBuffPrefab;

    public FrozenShieldEffectScript frozenShieldEffectPrefab;

    public DragonFrostStoneEffectScript setFrostStonePrefab;

    public DragonFrostExploEffectScript fireFrostStonePrefab;

    public GameObject GrowlPrefab;

    public AudioClip GrowlClip;

    /// <summary>
    /// Per-hit damage cap enforced in DirectWound and handed to the frost shield buff.
    /// </summary>
    private int damageMax = 30;
    /// <summary>
    /// Stone count of the most recent placement (3, 4 or 5); also selects the banner in
    /// Effect_OnFirstShow.
    /// </summary>
    private int bigNum = 1;
    /// <summary>
    /// 1-melee 2-frost ball 3-set frost stone 4-explode frost stone
    /// </summary>
    private int attackType = 1;

    /// <summary>
    /// Progress for the 75%, 50% and 25% thresholds: 0 untouched, 1 stones placed, 2 explosion
    /// chosen.
    /// </summary>
    private int big1 = 0;
    private int big2 = 0;
    private int big3 = 0;

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(20, 25);
        HpOrigin = UnityEngine.Random.Range(200, 220);
        ShieldOrigin = 0;
        ActionPoint = 2;
        AttackRange = 3;
        base.OnInit();

        BuffBase shieldBuff = Instantiate(frostShieldBuffPrefab).GetComponent<BuffBase>();
        // The buff is initialised with damageMax, the same cap DirectWound enforces.
        shieldBuff.Init(damageMax, Battle_Manager.Blocks, this, 99);
        AddBuff(shieldBuff);
    }

    public override float Show(float delay)
    {
        float time = base.Show(delay);
        GameObject growl = Instantiate(GrowlPrefab);
        growl.transform.position = transform.position;
        AudioHelper.PlayOneShot(Audio, GrowlClip, 1f);
        // The returned show time adds delay and two extra seconds on top of base.Show, leaving
        // room for the growl.
        return time + delay + 2;
    }

    /// <summary>
    /// 直接攻击
    /// </summary>
    /// <param name="origin">攻击来源，角色或者buff</param>
    /// <param name="dmg">伤害值</param>
    /// <returns>相关信息</returns>
    public override DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
    {
        this.ShowSleepEmoji(false);

        int totalDmg = 0;

        // A dodge raises the wound and dodge events with zero damage and returns before any health
        // change.
        if (resultType == WoundResultType.Dodge)
        {
            OnWoundEvent(this, resultType, 0);
            OnDodgeEvent();
            DirectWoundResult result = new DirectWoundResult();
            result.IsDead = false;
            result.TotalDamage = 0;
            return result;
        }
        else if (resultType == WoundResultType.Obstruct)
        {
            // Obstruct keeps a quarter and Block keeps three quarters of both dmg and healthDmg.
            dmg = Mathf.RoundToInt(dmg * 0.25f);
            healthDmg = Mathf.RoundToInt(healthDmg * 0.25f);
        }
        else if (resultType == WoundResultType.Block)
        {
            dmg = Mathf.RoundToInt(dmg * 0.75f);
            healthDmg = Mathf.RoundToInt(healthDmg * 0.75f);
        }

        // Example: dmg 50 with Block becomes RoundToInt(37.5)=38, which exceeds the cap of 30, so
        // only 30 is taken from HpCurrent and the frozen shield effect plays.
        totalDmg = dmg + healthDmg;
        if (totalDmg > this.damageMax)
        {
            totalDmg = damageMax;

            this.showFrostShield();
        }

        if (totalDmg > 0)
        {
            // Damage goes straight to HpCurrent; this enemy starts with ShieldOrigin 0.
            this.HpCurrent -= totalDmg;
        }

        OnWoundEvent(origin, resultType, totalDmg);

        DirectWoundResult r = new DirectWoundResult();
        r.IsDead = Dead;
        r.TotalDamage = totalDmg;
        return r;
    }

    private void showFrostShield()
    {
        FrozenShieldEffectScript effect = Instantiate(this.frozenShieldEffectPrefab);
        effect.transform.position = this.transform.position;
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        // The 25% threshold is tested first, so the deepest threshold reached acts first. On its
        // first pass a threshold returns at once with stone placement. On the next check it sets
        // attackType 4 and falls through, and a higher threshold still at 0 can then replace that
        // with its own placement.
        if (HpCurrent <= HpMax * 0.25f && big3 < 2)
        {
            if (big3 == 0)
            {
                attackType = 3;
                big3 = 1;
                bigNum = 5;
                return true;
            }
            else
            {
                attackType = 4;
                big3 = 2;
            }
        }
        if (HpCurrent <= HpMax * 0.5f && big2 < 2)
        {
            if (big2 == 0)
            {
                attackType = 3;
                big2 = 1;
                bigNum = 4;
                return true;
            }
            else
            {
                attackType = 4;
                big2 = 2;
            }
        }
        if (HpCurrent <= HpMax * 0.75f && big1 < 2)
        {
            if (big1 == 0)
            {
                attackType = 3;
                big1 = 1;
                bigNum = 3;
                return true;
            }
            else
            {
                attackType = 4;
                big1 = 2;
            }
        }

        // The explosion proceeds only if a DragonStoneManager is among Blocks. Otherwise the range
        // checks below may overwrite attackType, and if neither matches it stays 4 for later
        // checks. Example: with HpMax 210 and health at 140, the first check places three stones
        // and the next one explodes them if any remain.
        if (attackType == 4)
        {
            List<BaseBlock> target = Blocks.FindAll(t => t is DragonStoneManager);
            if (target != null && target.Count > 0)
            {
                return true;
            }
        }

        if (xrange <= 1 && yrange <= 1)
        {
            attackType = 1;
            return true;
        }

        // AttackRange is 3, so the frost ball covers up to three tiles on each axis beyond melee
        // reach.
        if (xrange <= AttackRange && yrange <= AttackRange)
        {
            attackType = 2;
            return true;
        }
        return false;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attackType == 1)
        {
            return base.CalcEnemyAttack(currentAP);
        }
        else if (attackType == 2)
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            Assets.Script.Effect.MainEffect.BaseEffect effect = Instantiate(this.frostBallPrefab).GetComponent<Assets.Script.Effect.MainEffect.BaseEffect>();
            effect.Init(this, this.Target, Blocks);
            action.Damage = Damage;
            action.Effect = effect;
            Assets.Script.Buff.BuffBase buff = Instantiate(this.forzenBuffPrefab).GetComponent<Assets.Script.Buff.BuffBase>();
            // The frost ball attaches the frozen buff to the target with Tag 10 for 5 rounds.
            BuffModel buffData = new BuffModel() { Buff = buff, BuffTarget = Assets.Script.Data.Model.BuffModel.Target.Target, Tag = 10, Round = 5 };
            action.Buffs.Add(buffData);
            actions[0] = action;
            return actions;
        }
        else if (attackType == 3)
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            DragonFrostStoneEffectScript effect = Instantiate(setFrostStonePrefab).GetComponent<DragonFrostStoneEffectScript>();
            // TargetNum is set before Init, taking the count chosen in CheckAttackRange.
            effect.TargetNum = this.bigNum;
            effect.Init(this, this.Target, Blocks);
            action.Damage = 0;
            action.Effect = effect;
            actions[0] = action;
            return actions;
        }
        else
        {
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            DragonFrostExploEffectScript effect = Instantiate(fireFrostStonePrefab).GetComponent<DragonFrostExploEffectScript>();
            effect.Init(this, this.Target, Blocks);
            // The explosion carries three times Damage in TotalDamage, with AoeRange 2 and
            // aoeTimes 4, while the action's own damage is 0.
            effect.TotalDamage = Damage * 3;
            effect.AoeRange = 2;
            effect.aoeTimes = 4;
            // Each explosion effect is a fresh instance, so this handler is attached once per
            // cast.
            effect.OnFirstShow += new DragonFrostExploEffectScript.FirstShowDelegate(Effect_OnFirstShow);
            action.Damage = 0;
            action.Effect = effect;
            actions[0] = action;
            return actions;
        }
    }

    private void Effect_OnFirstShow()
    {
        int showPos = -3;
        // The banner offset is +3 when the dragon stands at x ≤ 2 and −3 otherwise.
        if (this.BattlePos.x <= 2)
        {
            showPos = 3;
        }
        else
        {
            showPos = -3;
        }
        // bigNum 5 and 4 pick the two prefixed variants; 3 or the initial 1 shows the plain text.
        if (this.bigNum >= 5)
        {
            this.Battle_Manager.ShowShockText("超.冰霜吐息", ForceType.CurseForce, showPos);
        }
        else if (this.bigNum == 4)
        {
            this.Battle_Manager.ShowShockText("真.冰霜吐息", ForceType.CurseForce, showPos);
        }
        else
        {
            this.Battle_Manager.ShowShockText("冰霜吐息", ForceType.CurseForce, showPos);
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_FrostDragonDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_FrostDragon);
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
