/*
 * A two-phase enemy whose phase is held in step. Shield breaks are detected in DirectWound and
 * IndirectWound by comparing the shield before and after the base damage. In phase 1, each break
 * sets breakShield, and while recoverNum lasts, the next CheckAttackRange chooses a shield
 * recovery plus cannon summon. A break with no recoveries left moves it to phase 2, where it
 * alternates between summoning three cannon aims with a double throw and moving away from the
 * target. CheckAttackRange writes attackType and movetype, and CalcEnemyAttack and PathSelect read
 * them. Aims saved in connanAimList are fired by RunOnReady and then cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using UnityEngine;

/// <summary>
/// 有两个阶段。
/// 第一阶段盾破：恢复护盾并召唤炮击。
/// </summary>
public class ExecutionerManager : EnemyBaseBlock
{
    [SerializeField]
    private ChainPullEffectScript chainEffectPrefab;

    [SerializeField]
    private RecoverShieldEffectScript recoverEffectPrefab;

    [SerializeField]
    private SummonConnanEffectScript summonConnanPrefab;

    [SerializeField]
    private ShipConnanFireEffectScript shipfirePrefab;

    [SerializeField]
    private BaseEffect doubleThrowEffect;

    /// <summary>
    /// Holds 1 for the first phase and 2 for the second. It is only changed by the shield break
    /// checks in the wound methods.
    /// </summary>
    private int step = 1;

    /// <summary>
    /// 0 is the melee combo, 1 the chain pull, 2 shield recovery with a cannon summon, and 4 a
    /// cannon summon with a double throw. Any other value falls through to a single plain hit.
    /// </summary>
    private int attackType = 0;

    /// <summary>
    /// Filled by SetAim in attack types 2 and 4, then consumed by RunOnReady, which sets it back to
    /// null so each salvo fires once.
    /// </summary>
    private ConnanAimEffectScript[] connanAimList;

    /// <summary>
    /// Halved after every recovery, so successive recoveries restore 0.8, 0.4 and then 0.2 of
    /// ShieldMax.
    /// </summary>
    private float recoverRate = 0.8f;

    private bool breakShield = false;

    /// <summary>
    /// Each recovery chosen in CheckAttackRange takes one from this count. Starting at 3, the first
    /// three breaks each lead to a recovery, and a break with the count at 0 moves the block to
    /// step 2.
    /// </summary>
    private int recoverNum = 3;

    private bool firstShow = true;

    private BaseBlock chainPullPlaceBlock;

    /// <summary>
    /// Set to 1 in phase 2 when no attack is chosen. PathSelect then mirrors the direction it
    /// passes to the base path selection.
    /// </summary>
    private int movetype = 0;

    protected override void OnInit()
    {
        // The int ranges exclude the upper bound, so damage is 12 to 14, HP is 30 to 39 and shield
        // is 80 to 99.
        DamageOrigin = UnityEngine.Random.Range(12, 15);
        HpOrigin = UnityEngine.Random.Range(30, 40);
        ShieldOrigin = UnityEngine.Random.Range(80, 100);
        ActionPoint = 3;
        AttackRange = 2;
        base.OnInit();

        this.NeedStepReady = true;
    }

    public override bool RunOnReady(ref float delay)
    {
        // With no pending aims there is nothing to fire, so delay stays 0.
        if (connanAimList == null || connanAimList.Length == 0)
        {
            delay = 0;
            return false;
        }
        ShipConnanFireEffectScript effect = Instantiate(this.shipfirePrefab);

        // Cannon power is 2 in phase 1 and 1 in phase 2. The third argument is half the player's
        // HpMax, truncated, so 75 HP gives 37.
        int power = 2;
        if (step == 1)
            power = 2;
        else
            power = 1;
        effect.SetFireTargets(connanAimList, power, (int)((float)(GameManager.Instance.PlayerInfo.HpMax) * 0.5f));

        effect.Init(this, Target, Battle_Manager.Blocks);

        effect.Run(true, WoundResultType.Normal);
        ShowUlt();
        // The delay of 4 is passed back through the ref parameter. The aims are cleared afterward
        // so the same salvo cannot fire again.
        delay = 4;

        connanAimList = null;

        return false;
    }

    private void ShowUlt()
    {
        // The shock text appears at most once, and only when the pending salvo has more than one
        // aim.
        if (firstShow && connanAimList.Length > 1)
        {
            firstShow = false;

            // The x offset passed to ShowShockText is +3 when this block stands at x 2 or less and
            // -3 otherwise.
            int xdir = -3;
            if (this.BattlePos.x <= 2)
            {
                xdir = 3;
            }
            else
            {
                xdir = -3;
            }

            Battle_Manager.ShowShockText("旗舰炮击", ForceType.CurseForce, xdir);
        }
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if (step == 1)
        {
            // A pending shield break is checked before any range test, so recovery wins regardless
            // of distance and uses up one of the recoveries.
            if (breakShield == true)
            {
                attackType = 2;
                breakShield = false;
                recoverNum--;
                return true;
            }
            else if (xrange <= 1 && yrange <= 1)
            {
                attackType = 0;
                return true;
            }
            else if (xrange > 3 || yrange > 3)
            {
                // The chain pull is used when the target is more than 3 away on either axis. It
                // needs the target to be unlocked and a free nature block returned by
                // SearchDirectionNearby, and both then get this block's key in LockFrom. Distances
                // between 1 and 3 return false.
                if (Target.LockFrom == string.Empty)
                {
                    BaseBlock temp = BlockHelper.SearchDirectionNearby(Battle_Manager.Blocks, Target, this);
                    if (temp != null && BlockHelper.IsNature(temp) && temp.LockFrom == string.Empty)
                    {
                        Target.LockFrom = this.BlockKey;
                        temp.LockFrom = this.BlockKey;
                        chainPullPlaceBlock = temp;
                        attackType = 1;
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
        {
            // In phase 2, an attack is chosen when only one action point remains or the target is
            // at least 4 away on an axis. Otherwise movetype becomes 1 and no attack is chosen.
            if (CurrentAP == 1 || xrange >= 4 || yrange >= 4)
            {
                attackType = 4;
                return true;
            }
            else
            {
                movetype = 1;
                return false;
            }
        }
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        Debug.Log("skull run");
        if (attackType == 0)
        {
            // Hit i deals Damage divided by i+1, truncated to an int. For example, Damage 12 with
            // 3 action points gives 12, 6 and 4.
            BlockActiveModel[] ret = new BlockActiveModel[currentAP];
            for (int i = 0; i < currentAP; i++)
            {
                BlockActiveModel ret0 = new BlockActiveModel();

                float d0 = this.Damage * (1.0f / ((float)i + 1));
                BaseEffect e0 = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
                e0.Init(this, this.Target, this.Blocks);

                ret0.Damage = (int)d0;
                ret0.Effect = e0;
                ret[i] = ret0;
            }
            return ret;
        }
        else if (attackType == 1)
        {
            BlockActiveModel[] ret1 = new BlockActiveModel[1];
            BlockActiveModel ret0 = new BlockActiveModel();

            int d0 = this.Damage;
            ChainPullEffectScript e0 = Instantiate(this.chainEffectPrefab).GetComponent<ChainPullEffectScript>();
            // The pull's destination is the nature block locked in CheckAttackRange, and it is set
            // before Init.
            e0.SetNewPos(chainPullPlaceBlock);
            e0.Init(this, this.Target, this.Blocks);

            ret0.Damage = d0;
            ret0.Effect = e0;

            ret1[0] = ret0;
            return ret1;
        }
        else if (attackType == 2)
        {
            BlockActiveModel[] ret = new BlockActiveModel[2];
            BlockActiveModel ret0 = new BlockActiveModel();

            RecoverShieldEffectScript e0 = Instantiate(this.recoverEffectPrefab).GetComponent<RecoverShieldEffectScript>();
            // The restored shield is ShieldMax times the current rate, truncated. For example,
            // ShieldMax 90 gives 72, then 36, then 18 on later recoveries.
            e0.SetShield((int)(ShieldMax * recoverRate));
            recoverRate = recoverRate * 0.5f;
            e0.Init(this, this.Target, this.Blocks);

            ret0.Damage = 0;
            ret0.Effect = e0;

            ret[0] = ret0;


            BlockActiveModel ret1 = new BlockActiveModel();
            SummonConnanEffectScript e1 = Instantiate(this.summonConnanPrefab).GetComponent<SummonConnanEffectScript>();
            // The returned aims are kept so RunOnReady can fire on them later.
            connanAimList = e1.SetAim(new BaseBlock[] { this.Target }, 2);
            e1.Init(this, this.Target, this.Blocks);

            ret1.Damage = 0;
            ret1.Effect = e1;

            ret[1] = ret1;

            return ret;
        }
        else if (attackType == 4)
        {
            BlockActiveModel[] ret = new BlockActiveModel[2];
            BlockActiveModel ret0 = new BlockActiveModel();

            SummonConnanEffectScript e1 = Instantiate(this.summonConnanPrefab).GetComponent<SummonConnanEffectScript>();

            // Three aims are used: the target, a random nature block, and another nature block
            // chosen with that random block as reference.
            BaseBlock[] array = new BaseBlock[3];
            array[0] = Target;
            array[1] = BlockHelper.GetRandomNature(Battle_Manager.Blocks);
            array[2] = BlockHelper.GetRandomNatureFarFromTarget(Battle_Manager.Blocks, array[1], 2);


            connanAimList = e1.SetAim(array, 1);
            e1.Init(this, this.Target, this.Blocks);

            ret0.Damage = 0;
            ret0.Effect = e1;

            ret[0] = ret0;



            BlockActiveModel ret1 = new BlockActiveModel();
            int d0 = this.Damage;
            BaseEffect e0 = Instantiate(this.doubleThrowEffect).GetComponent<BaseEffect>();
            e0.Init(this, this.Target, this.Blocks);

            ret1.Damage = d0;
            ret1.Effect = e0;

            ret[1] = ret1;

            return ret;
        }
        else
        {
            BlockActiveModel[] ret1 = new BlockActiveModel[1];
            BlockActiveModel ret0 = new BlockActiveModel();

            int d0 = this.Damage;
            BaseEffect e0 = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
            e0.Init(this, this.Target, this.Blocks);

            ret0.Damage = d0;
            ret0.Effect = e0;

            ret1[0] = ret0;

            return ret1;
        }
    }

    protected override IEnumerator PathSelect(float xrange, float yrange, int xdir, int ydir)
    {
        // With movetype 1, both directions are negated, so the base path selection moves the
        // opposite way.
        if (movetype == 0)
            yield return StartCoroutine(base.PathSelect(xrange, yrange, xdir, ydir));
        else
            yield return StartCoroutine(base.PathSelect(xrange, yrange, xdir * -1, ydir * -1));
    }

    public override DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
    {
        // The shield is read before the base damage so that only a change from positive to zero or
        // below counts as a break; hits taken while already broken do not count.
        bool s = this.ShieldCurrent > 0;

        DirectWoundResult ret = base.DirectWound(origin, AcceptEffect, resultType, dmg, shieldDmg, healthDmg);
        if (s && this.ShieldCurrent <= 0)
        {
            if (this.recoverNum > 0)
            {
                this.step = 1;
                breakShield = true;
            }
            else
            {
                this.step = 2;
            }
        }
        return ret;
    }

    public override void IndirectWound(int playerdamage)
    {
        // Uses the same before-and-after shield comparison as DirectWound, so indirect damage can
        // also trigger a recovery or the phase change.
        bool s = this.ShieldCurrent > 0;
        base.IndirectWound(playerdamage);
        if (s && this.ShieldCurrent <= 0)
        {
            if (this.recoverNum > 0)
            {
                this.step = 1;
                breakShield = true;
            }
            else
            {
                this.step = 2;
            }
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_ExecutionerDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Executioner);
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
