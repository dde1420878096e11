/*
 * Defines an enemy whose CalcEnemyAttack picks one of four actions in priority order. It uses a
 * combo when the player's RafflesiaAimBuffScript buff has stacked enough, a bite that heals itself
 * when the target is adjacent, a summon at or below 20% HP, and otherwise a normal attack that
 * grows with ActiveRound. CheckAttackRange always allows attacking, and ReadyAttack and
 * FinishAttack only wait one frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Main;
using Assets.Script.Effect.MainEffect;

public class RafflesiaManager : EnemyBaseBlock
{

    [SerializeField]
    private GameObject comboEffectPrefab;

    private bool usedCombo = false;

    [SerializeField]
    private GameObject biteEffectPrefab;

    [SerializeField]
    private GameObject healShowPrefab;

    [SerializeField]
    private AudioClip healClip;

    [SerializeField]
    private BaseEffect summonEffect; 

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(8, 10);
        HpOrigin = UnityEngine.Random.Range(220, 240);
        ShieldOrigin = 0;
        ActionPoint = 1;
        AttackRange = 8;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_RafflesiaDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Rafflesia);
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        return true;
    }


    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {

        GetTargetRange(out float xrange, out int xdir, out float yrange, out int ydir);

        int num = 0;
        PlayerBuff rafflesiaBuff = GameManager.Instance.PlayerInfo.Buffs.Find(t => t.Buff is RafflesiaAimBuffScript);

        if (rafflesiaBuff != null)
        {
            num = rafflesiaBuff.Buff.CurrentRound;
        }

        // num stays 0 when the buff is absent, so the num > 0 test short-circuits before
        // rafflesiaBuff is dereferenced. The buff is cleared before the combo is built, and the
        // combo action carries 0 damage itself.
        if (num > 0 && num >= (rafflesiaBuff.Buff as RafflesiaAimBuffScript).explosionStack)
        {
            rafflesiaBuff.Buff.BuffClear();
            //ComboAttack
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();
            int damage = Damage;

            BaseEffect effect = Instantiate(comboEffectPrefab).GetComponent<BaseEffect>();
            // usedCombo is per instance, so only this enemy's first combo effect is marked
            // IsFirst.
            if (!usedCombo) {
                (effect as RafflesiaComboEffectScript).IsFirst = true;
                usedCombo = true;
            }
            effect.Init(this, Target, Blocks);
            active.Damage = 0;
            active.Effect = effect;
            activelist[0] = active;

            return activelist;
        }
        if(xrange <= 1 && yrange <= 1)
        {
            // The float roll lies between 3 and 4 and the product is truncated: Damage 9 with a
            // roll of 3.5 gives 31, which is both the heal and the bite's damage.
            int healValue = (int)(UnityEngine.Random.Range(3f, 4f) * Damage);
            StartCoroutine(healSelf(healValue));
            //BiteAndHeal
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();

            BaseEffect effect = Instantiate(biteEffectPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            active.Damage = healValue;
            active.Effect = effect;
            activelist[0] = active;

            return activelist;
        }

        if (HpCurrent <= HpMax * 0.2f)
        {
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();

            BaseEffect effect = Instantiate(summonEffect).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            // The summon effect also receives the battle manager. This branch repeats every turn
            // while HP stays at or below 20%, provided no combo is due and the target is not
            // adjacent.
            effect.SetBattleManager(this.Battle_Manager);
            active.Damage = 0;
            active.Effect = effect;
            activelist[0] = active;

            return activelist;
        }

        {
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();
            // The bonus is ActiveRound * 0.2 truncated: round 12 adds 2, and rounds below 5 add
            // nothing.
            int damage = Damage + (int)(ActiveRound * 0.2f);

            BaseEffect effect = Instantiate(AttackEffect).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            active.Damage = damage;
            active.Effect = effect;

            activelist[0] = active;

            return activelist;
        }
    }

    /// <summary>
    /// Runs as a coroutine so the heal lands 0.2 seconds after the attack is planned. It adds the
    /// amount straight to HpCurrent and shows a heal display at the block's origin, destroyed after
    /// 2 seconds.
    /// </summary>
    private IEnumerator healSelf(int damage)
    {
        yield return new WaitForSeconds(0.2f);
        HpCurrent += damage;
        GameObject show = Instantiate(healShowPrefab);
        show.transform.SetParent(this.transform);
        show.transform.localPosition = Vector3.zero;
        show.transform.localScale = Vector3.one;
        Destroy(show, 2f);
        AudioHelper.PlayOneShot(Audio, healClip, 1);
    }

    public override IEnumerator ReadyAttack(BaseBlock target)
    {
        yield return null;
    }

    public override IEnumerator FinishAttack()
    {
        yield return null;
    }
}
