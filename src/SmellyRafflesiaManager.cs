/*
 * Defines an enemy whose CheckAttackRange always permits attacking and stores the chosen attack in
 * attackType, which CalcEnemyAttack then builds. The options are a self-healing bite when
 * adjacent, a bramble summon on up to 3 random targets under a cooldown, or a normal shot. Below
 * half HP a bee summon is placed before that action, so the returned array has two entries.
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
using Assets.Script.Effect;
using Assets.Script.Buff;

public class SmellyRafflesiaManager : EnemyBaseBlock
{

    [SerializeField]
    private GameObject biteEffectPrefab;

    [SerializeField]
    private GameObject healShowPrefab;

    [SerializeField]
    private AudioClip healClip;

    [SerializeField]
    private BaseEffect summonBeeEffect;

    [SerializeField]
    private BaseEffect connanPrefab;

    [SerializeField]
    private SummonBrambleEffectScript summonBramblePrefab;

    [SerializeField]
    private BuffBase beePoisonBuffPrefab;

    private int attackType = 0;

    /// <summary>
    /// Summoning stops while Blocks holds 20 or more BrambleManager blocks.
    /// </summary>
    private int bramMax = 20;

    private int summonBrambleCD = 0;

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(8, 10);
        HpOrigin = UnityEngine.Random.Range(220, 240);
        ShieldOrigin = 0;
        ActionPoint = 1;
        AttackRange = 8;
        base.OnInit();
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        // The adjacency test comes first, so a close target always gets the bite even when the
        // bramble summon is ready, and the cooldown is left untouched.
        if (xrange <= 1 && yrange <= 1)
        {
            attackType = 1;
            return true;
        }

        int bramCount = Blocks.FindAll(t => t is BrambleManager).Count;

        if (summonBrambleCD == 0 && bramCount < bramMax)
        {
            // The cooldown drops by one per CalcEnemyAttack call and must be 0 before another
            // summon, so three calls pass between setting it and the next chance.
            summonBrambleCD = 3;
            attackType = 2;
            return true;
        }

        attackType = 0;

        return true;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if(summonBrambleCD > 0)
        {
            summonBrambleCD--;
        }
        BlockActiveModel active = new BlockActiveModel();
        List<BaseBlock> targets = null;
        if(attackType == 2)
        {
            // Targets are picked before the branch. If the list comes back null or empty, the code
            // falls through to the normal shot with the cooldown already set.
            targets = BlockHelper.GetRandomNature(Blocks, 3, false);
        }
        if (attackType == 1)
        {
            int healValue = (int)(UnityEngine.Random.Range(3f, 4f) * Damage);
            StartCoroutine(healSelf(healValue));
            //BiteAndHeal
            BaseEffect effect = Instantiate(biteEffectPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            active.Damage = healValue;
            active.Effect = effect;
        }
        else if(attackType == 2 && targets != null && targets.Count > 0)
        {
            //SummonBramble

            SummonBrambleEffectScript effect = Instantiate(summonBramblePrefab).GetComponent<SummonBrambleEffectScript>();
            effect.Init(this, Target, Blocks);
            effect.SetTargetNum(3, targets);
            active.Damage = 0;
            active.Effect = effect;
        }
        else
        {
            //Normal Attack
            BaseEffect effect = Instantiate(connanPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            // ActiveRound * 0.2 is truncated, so round 7 adds 1.
            int damage = Damage + (int)(ActiveRound * 0.2f);
            active.Damage = damage;
            active.Effect = effect;
        }
        BlockActiveModel[] activelist;

        // Strictly below half HP, the bee summon goes in slot 0 and the chosen action in slot 1,
        // both aimed at the same Target.
        if (HpCurrent < HpMax * 0.5f)
        {
            activelist = new BlockActiveModel[2];
            activelist[1] = active;
            BlockActiveModel activeNotif = new BlockActiveModel();

            BaseEffect effectNotif = Instantiate(summonBeeEffect).GetComponent<BaseEffect>();
            effectNotif.Init(this, Target, Blocks);
            effectNotif.SetBattleManager(this.Battle_Manager);
            activeNotif.Damage = 0;
            activeNotif.Effect = effectNotif;

            activelist[0] = activeNotif;
        }
        else
        {
            activelist = new BlockActiveModel[1];

            activelist[0] = active;
        }
        return activelist;
    }

    /// <summary>
    /// Heals 0.2 seconds later by adding straight to HpCurrent, shows a heal display on the block
    /// for 2 seconds and plays healClip through GameObjectAudioHelper.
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
        GameObjectAudioHelper.PlayClipOneShot(this, healClip);
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_SmellyRafflesiaDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_SmellyRafflesia);
    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}
