/*
 * A poison buff whose round count doubles as its stack count. Merging another copy adds that
 * copy's rounds, and once a round step on a player or enemy finds at least ExplosionStack stacks,
 * the buff explodes and then ends. The explosion damage is capped at 20 stacks. On other blocks it
 * never triggers. LinkActive builds a one-round poison buff from Global.BeePoisonBuff aimed at
 * ActiveSource and adds it through PlayerInfo.AddBuff.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using UnityEngine;

/// <summary>
/// 毒液弹的Buff
/// </summary>
public class BeePoisonBuffScript : Assets.Script.Buff.BuffBase
{

    [SerializeField]
    private GameObject prefab;

    /// <summary>
    /// The stack count that sets off the explosion; it is also shown in the player and enemy
    /// descriptions.
    /// </summary>
    [SerializeField]
    private int ExplosionStack = 20;
    protected override void EnemyActive()
    {
        // BuffActive has already decremented CurrentRound here, so 21 stacks become 20 and
        // explode. IsWaitOver keeps an ended buff from exploding again.
        if (CurrentRound >= ExplosionStack && !IsWaitOver)
        {
            this.ExplosionBuffSelf();
        }
    }

    protected override void EnemyBegin()
    {

    }

    public override string EnemyDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.BeePoisonBuffDesc), this.ExplosionStack);
    }

    protected override bool EnemyCheckActive()
    {
        return true;
    }

    protected override void EnemyOver()
    {

    }

    public override int GetTag()
    {
        return 0;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
        Assets.Script.Buff.BuffBase buff = null;
        var buffObject = Global.BeePoisonBuff;
        // Without the global prefab, nothing is passed on.
        if (buffObject == null)
        {
            return;
        }
        var copyBuff = Instantiate(buffObject);
        if (copyBuff == null)
        {
            return;
        }

        buff = copyBuff.GetComponent<Assets.Script.Buff.BuffBase>();
        // Round 1 starts the new buff at a single round, which here means a single stack.
        buff.Init(0, this.BlockList, ActiveSource, 1);
        GameManager.Instance.PlayerInfo.AddBuff(buff,
            Target.Battle_Manager);

    }

    public override string OtherDesc()
    {
        return Local.GetBuffText(BuffText.BeePoisonBuffDesc_0);
    }

    public override string PlayerDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.BeePoisonBuffDesc), this.ExplosionStack);
    }

    protected override void OtherActive()
    {

    }

    protected override void OtherBegin()
    {

    }

    protected override bool OtherCheckActive()
    {

        return false;
    }

    protected override void OtherOver()
    {

    }

    protected override void PlayerActive()
    {
        if (CurrentRound >= ExplosionStack && !IsWaitOver)
        {
            this.ExplosionBuffSelf();
        }
    }

    protected override void PlayerBegin()
    {

    }

    protected override bool PlayerCheckActive()
    {
        return true;
    }

    protected override void PlayerOver()
    {

    }

    protected override bool ExplosionBuff()
    {
        if (Target.MainType == BlockType.Player)
        {//玩家直接爆炸
            var wound = Instantiate(ExlposionWound).GetComponent<BaseWoundEffect>();
            wound.Init(Target, Target);
            wound.Effect();
            wound.DestorySelf();
            // Player example: 25 stacks give 20, but with CurrentHp 12 the damage is cut to 11. A
            // negative result, from CurrentHp 0, becomes 0.
            int damage = CurrentRound;
            if (damage > 20)
            {//伤害最高为20
                damage = 20;
            }

            //每层造成一点伤害，此伤害属于有目的的额外效果而不是普通伤害
            if (damage >= GameManager.Instance.PlayerInfo.CurrentHp)
            {
                damage = GameManager.Instance.PlayerInfo.CurrentHp - 1;
            }
            if (damage < 0)
            {
                damage = 0;
            }

            GameManager.Instance.PlayerInfo.IndirectWound(damage);

            //清除身上所有毒性Buff
            foreach (var b in GameManager.Instance.PlayerInfo.Buffs)
            {
                if (b.Buff.BuffAttackType == AttackType.Poison && b.Buff.Bufftype == Assets.Script.Buff.BuffBase.BuffType.Debuff)
                {
                    b.Buff.BuffClear();
                }
            }

            return true;
        }
        else if (Target.MainType == BlockType.Enemy)
        {
            EnemyBaseBlock enemy = Target as EnemyBaseBlock;
            var wound = Instantiate(ExlposionWound).GetComponent<BaseWoundEffect>();
            wound.Init(Target, Target);
            wound.Effect();
            wound.DestorySelf();
            int damage = CurrentRound;
            if (damage > 20)
            {//伤害最高为20
                damage = 20;
            }

            // Enemy damage is 2.5% of HpMax per stack: HpMax 200 with 20 stacks gives 100. That is
            // then capped to HpCurrent - 1 and floored at 0. Every path reports an interruption by
            // returning true.
            int wounddamage = (int)(enemy.HpMax * damage * 0.025f);
            if (wounddamage >= enemy.HpCurrent)
            {
                wounddamage = enemy.HpCurrent - 1;
            }
            if (wounddamage < 0)
            {
                wounddamage = 0;
            }

            enemy.IndirectWound(wounddamage);
            return true;
        }
        return true;
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        // Rounds are stacks, so merging adds the other buff's remaining rounds, for example 12 + 1
        // = 13.
        this.CurrentRound += same.CurrentRound;
        return false;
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
