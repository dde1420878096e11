/*
 * Implements an enemy that gazes once at each of its 75%, 50% and 25% health thresholds, becoming
 * angry for angryRoundLimit turns. An angry wolf in melee reach unleashes angryAttackNum faster,
 * weaker bites and then calms down. A fight-back buff lets AfterDirectWound counterattack the
 * player for the same amount whenever a single hit reaches fightBckLimit. angry and peace must
 * stay paired, because each shifts ObstructRate by one and sets the action point count.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 普通狼角色
/// </summary>
public class WolfManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    public Assets.Script.Buff.BuffBase fightBackBuffPrefab;

    public Assets.Script.Effect.MainEffect.BaseEffect gazeEffectPrefab;

    [SerializeField]
    private Sprite normalSprite;

    [SerializeField]
    private Sprite angrySprite;

    [SerializeField]
    private SpriteRenderer redEye;

    /// <summary>
    /// 触发反击的最低伤害值
    /// </summary>
    private int fightBckLimit = 50;

    /// <summary>
    /// 愤怒状态持续回合数
    /// </summary>
    private int angryRoundLimit = 2;

    /// <summary>
    /// 剩余狂暴回合数
    /// </summary>
    private int angryRound = 0;

    /// <summary>
    /// 1-普通攻击 2-怒目注视 3-狂暴攻击
    /// </summary>
    private int attackType = 1;

    /// <summary>
    /// 狂暴攻击次数
    /// </summary>
    private int angryAttackNum = 5;

    private bool gaze1 = false;
    private bool gaze2 = false;
    private bool gaze3 = false;

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(15, 20);
        HpOrigin = UnityEngine.Random.Range(200, 300);
        ShieldOrigin = 0;
        ActionPoint = 3;
        AttackRange = 1;
        base.OnInit();
        // AfterDirectWound counters only while a WolfFihtBackBuffScript is in BuffList, so this
        // buff enables the counterattack.
        BuffBase fightBackBuff = Instantiate(fightBackBuffPrefab).GetComponent<BuffBase>();
        fightBackBuff.Init(0, Battle_Manager.Blocks, this, 99);
        AddBuff(fightBackBuff);
    }

    protected override void StopAction()
    {
        // Angry rounds count down once per finished action; reaching 0 calls peace.
        if (this.angryRound > 0)
        {
            angryRound--;
            if (this.angryRound == 0)
            {
                this.peace();
            }
        }

        base.StopAction();
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        // Checks run deepest first and each returns after one gaze, so crossing several thresholds
        // at once gives one gaze per check. Example: HpMax 250 falling to 120 triggers the 50%
        // gaze, and the next check, still at 120, triggers the 75% gaze.
        if (HpCurrent <= HpMax * 0.25f && !gaze3)
        {
            attackType = 2;
            gaze3 = true;
            return true;
        }
        if (HpCurrent <= HpMax * 0.5f && !gaze2)
        {
            attackType = 2;
            gaze2 = true;
            return true;
        }
        if (HpCurrent <= HpMax * 0.75f && !gaze1)
        {
            attackType = 2;
            gaze1 = true;
            return true;
        }

        // In melee reach the angry state selects the flurry, otherwise a normal base attack; out
        // of reach returns false.
        if (xrange <= 1 && yrange <= 1)
        {
            if (this.angryRound > 0)
            {
                attackType = 3;
                return true;
            }
            else
            {
                attackType = 1;
                return true;
            }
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
            // Calling peace before angry keeps ObstructRate balanced when the wolf gazes while
            // already angry.
            if (angryRound > 0)
            {
                this.peace();
            }
            angryRound = angryRoundLimit;
            this.angry();
            BlockActiveModel[] actions = new BlockActiveModel[1];
            BlockActiveModel action = new BlockActiveModel();
            int dmg = Damage;
            BaseEffect effect = Instantiate(this.gazeEffectPrefab).GetComponent<BaseEffect>();
            effect.Init(this, this.Target, Blocks);
            action.Damage = 0;
            action.Effect = effect;
            actions[0] = action;
            return actions;
        }
        else
        {
            this.angryRound = 0;
            this.peace();
            // The flurry clears the angry state first, so StopAction will not call peace a second
            // time.
            BlockActiveModel[] actions = new BlockActiveModel[angryAttackNum];
            for (int i = 0; i < angryAttackNum; i++)
            {
                BlockActiveModel action = new BlockActiveModel();
                int dmg = Damage;
                BaseEffect effect = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
                effect.Init(this, this.Target, Blocks);
                // Each bite halves all three effect timings and deals Damage minus 5, e.g. Damage
                // 18 gives five bites of 13.
                effect.PrepareTime /= 2;
                effect.EffectTime /= 2;
                effect.AfterTime /= 2;
                action.Damage = dmg - 5;
                action.Effect = effect;
                actions[i] = action;
            }
            return actions;
        }
    }

    public override float AfterDirectWound(int wound, BaseBlock attackSource)
    {
        var findBuff = this.BuffList.Find(t => t is WolfFihtBackBuffScript);
        if (findBuff == null)
        {
            return 0;
        }

        if (wound < fightBckLimit)
        {
            return 0;
        }

        // A counter needs a hit of at least 50 from a player source, the buff present, and the
        // wolf not fully stopped.
        if (attackSource.MainType != BlockType.Player)
        {
            return 0;
        }

        if (this.ActionType == EnemyActionAuth.AllStop)
        {
            return 0;
        }

        BaseEffect effect = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
        effect.Init(this, this.Target, Blocks);

        StartCoroutine(this.fightBack(wound, effect));
        // The returned time covers the player move speed twice, the 0.5 s wait in fightBack, and
        // the effect's three phases.
        return Global.PlayerMoveSpeed * 2 + 0.5f + effect.PrepareTime + effect.EffectTime + effect.AfterTime;
    }

    private void angry()
    {
        this.ShowObjectSprite.sprite = angrySprite;
        this.ActionPoint = 3;

        // While angry, ActionPoint is 3 and ObstructRate one higher; peace sets 2 and takes the
        // one back.
        this.ObstructRate++;
    }

    private void peace()
    {
        this.ShowObjectSprite.sprite = normalSprite;
        this.ActionPoint = 2;
        this.ObstructRate--;

        // Removes the gaze buff, if any, from BuffList and destroys its object.
        var target = this.BuffList.Find(t => t is WolfGazeBuffScript);
        if (target != null)
        {
            this.BuffList.Remove(target);
            Destroy(target.gameObject);
        }
    }

    private IEnumerator fightBack(int wound, BaseEffect effect)
    {
        ShowShockEmoji();
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(this.ReadyAttack(this.Battle_Manager.Player));
        ReadyMove();
        WoundResultType resultType = WoundResultType.Normal;
        // The hit outcome is rolled from the player's wound status, and the counter deals the
        // original wound back after the effect's prepare and effect phases.
        bool AcceptEffect = GameManager.Instance.PlayerInfo.GetWoundStatus(out resultType);
        effect.Run(AcceptEffect, resultType);
        yield return new WaitForSeconds(effect.PrepareTime);
        yield return new WaitForSeconds(effect.EffectTime);
        GameManager.Instance.PlayerInfo.DirectWound(this, Battle_Manager.Player, AcceptEffect, resultType, wound);
        FinishMove();
        yield return StartCoroutine(this.FinishAttack());
        Destroy(effect, 1);
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_WolfDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Wolf);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
