/*
 * An enemy block that picks one of two attack modes in CheckAttackRange and stores the choice in
 * attacktype, which CalcEnemyAttack then reads to build its attack models. When the target is far
 * away, it claims a free nature block near it by writing its own BlockKey into that block's
 * LockFrom and then uses a single charge hit. When the target is adjacent, it uses one hit per
 * action point. If the player target holds any buff of type Buff, that melee combo is replaced by
 * one soul attack carrying the disspate sub effect.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;

public class DaemonSkull : EnemyBaseBlock
{
    [SerializeField]
    private BaseEffect soulAttack;

    [SerializeField]
    private Assets.Script.Effect.SubEffect.BaseSubEffect disspate;

    [SerializeField]
    private BaseEffect chargeEffect;

    [SerializeField]
    private int longRange = 3;

    /// <summary>
    /// 0 selects melee and 1 selects the charge. CheckAttackRange sets this value and
    /// CalcEnemyAttack only reads it, so the range check has to run first for the attack to match
    /// the current distance.
    /// </summary>
    private int attacktype = 0;

    private BaseBlock chargeTarget;

    protected override void OnInit()
    {
        // Random.Range with int arguments excludes the upper bound, so damage is 8 to 11, HP is 60
        // to 84 and shield is 30 to 39.
        DamageOrigin = UnityEngine.Random.Range(8, 12);
        HpOrigin = UnityEngine.Random.Range(60, 85);
        ShieldOrigin = UnityEngine.Random.Range(30, 40);
        ActionPoint = 2;
        AttackRange = 1;
        RewardRate = 0;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_DaemonSkullDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_DaemonSkull);
    }


    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        // A distance of at least longRange on either axis picks the charge, so with the default of
        // 3, xrange 3 and yrange 0 qualifies. The nature block must have an empty LockFrom, and
        // claiming it writes this block's key so the tile reads as taken until something clears
        // it.
        if (xrange >= longRange || yrange >= longRange)
        {
            BaseBlock temp = BlockHelper.SearchDirectionNearby(Blocks, this, Target);
            if (temp != null && BlockHelper.IsNature(temp) && temp.LockFrom == string.Empty)
            {
                temp.LockFrom = this.BlockKey;
                chargeTarget = temp;
                attacktype = 1;
                return true;
            }
            else
                return false;
        }
        else if (xrange <= 1 && yrange <= 1)
        {
            // Being within one tile on both axes, diagonals included, picks melee. A distance
            // between 1 and longRange on an axis returns false, so no attack is chosen.
            attacktype = 0;
            return true;
        }
        else
            return false;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attacktype == 0)
        {
            if (Target.MainType == BlockType.Player)
            {
                // The soul attack branch needs both a player target and at least one player buff
                // whose Bufftype is Buff; any other case falls through to the normal combo.
                if (GameManager.Instance.PlayerInfo.Buffs.Find(t => t.Buff.Bufftype == BuffBase.BuffType.Buff) != null)
                {
                    BlockActiveModel[] ret1 = new BlockActiveModel[1];
                    BlockActiveModel ret0 = new BlockActiveModel();

                    int d0 = this.Damage;
                    BaseEffect e0 = Instantiate(this.soulAttack).GetComponent<BaseEffect>();
                    e0.Init(this, Target, Blocks);

                    ret0.Damage = d0;
                    ret0.Effect = e0;

                    // Param 2 and a zero RunDelay are handed to the disspate sub effect, which
                    // interprets them itself.
                    Assets.Script.Data.Model.SubEffectModel sub = new Assets.Script.Data.Model.SubEffectModel()
                    {
                        Param = 2,
                        RunDelay = 0,
                        SourceQuality = BlockQuality.Normal,
                        SubEffect = disspate
                    };
                    ret0.SubEffects.Add(sub);

                    ret1[0] = ret0;
                    return ret1;
                }
            }
            
            {
                // Each action point adds one hit at the full Damage, and each hit gets its own
                // effect instance so every one can play separately.
                BlockActiveModel[] ret = new BlockActiveModel[3];
                for (int i = 0; i < currentAP; i++)
                {
                    BlockActiveModel ret0 = new BlockActiveModel();

                    int d0 = this.Damage;
                    BaseEffect e0 = Instantiate(this.AttackEffect).GetComponent<BaseEffect>();
                    e0.Init(this, this.Target, this.Blocks);

                    ret0.Damage = d0;
                    ret0.Effect = e0;
                    ret[i] = ret0;
                }
                return ret;
            }

           
        }
        else
        {
            BlockActiveModel[] ret = new BlockActiveModel[1];

            BlockActiveModel ret0 = new BlockActiveModel();

            int d0 = this.Damage;
            BaseEffect e0 = Instantiate(this.chargeEffect).GetComponent<BaseEffect>();
            e0.Init(this, this.Target, this.Blocks);

            // Charge damage is double Damage but is capped at one below the player's current HP.
            // For example, Damage 10 against 15 HP gives 20, which is cut to 14. The floor of 1
            // then covers low HP: at 1 HP the cap gives 0, which is raised back to 1.
            int finald = d0 * 2;
            if(finald >= GameManager.Instance.PlayerInfo.CurrentHp)
            {
                finald = GameManager.Instance.PlayerInfo.CurrentHp - 1;
            }

            if (finald <= 1)
                finald = 1;

            ret0.Damage = finald;
            ret0.Effect = e0;

            ret[0] = ret0;
            return ret;
        }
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
