/*
 * Wasp enemy with three attacks: a ranged sting that poisons and fatigues, an adjacent jump that
 * deals half damage and poisons, and a summon. CheckAttackRange picks the attack and stores it in
 * attacktype. CalcEnemyAttack then reads that field and builds a one-entry action array.
 * hasSummoned lets the summon be picked only once, on the first check made at or below half
 * health.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
/// <summary>
/// 黄蜂
/// </summary>
public class BumbleBeeManager : EnemyBaseBlock
{
    [SerializeField]
    BuffBase poisonBuff;
    [SerializeField]
    BuffBase fatigueBuff;
    [SerializeField]
    BaseEffect jumpEffect;
    [SerializeField]
    BaseEffect summonEffect;
    /// <summary>
    /// Attack choice: 0 is the ranged sting, 1 the adjacent jump and 2 the summon. CheckAttackRange
    /// writes it and CalcEnemyAttack reads it.
    /// </summary>
    int attacktype;
    bool hasSummoned;
    protected override void OnInit()
    {
        // Unity's integer Random.Range leaves out its upper bound, so damage is 12 to 17 and HP is
        // 50 to 74.
        DamageOrigin = Random.Range(12, 18);
        HpOrigin = Random.Range(50, 75);
        ShieldOrigin = 40;
        ActionPoint = 3;
        AttackRange = 3;
        DodgeRate = 0.3f;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_BumbleBeeDesc);
    }

  
    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_BumbleBee);
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
       
        // The summon is checked first and ignores distance. With HpMax 60 it fires once HP is 30
        // or less, and hasSummoned stops it from being picked again.
        if (HpCurrent <= HpMax*0.5f && !hasSummoned)
        {
            attacktype = 2;
            hasSummoned = true;
            return true;
        }
        else
        {
            // A target at most 1 away on both axes gets the jump. Anything else within 3 on both
            // axes gets the sting.
            if (xrange <= 1 && yrange <= 1)
            {
                attacktype = 1;
                return true;
            }
            else if (xrange <= AttackRange && yrange <= AttackRange)
            {
                attacktype = 0;
                return true;
            }
        }
        return false;
    }
    
    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if(attacktype == 0)
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            var dmg = DamageOrigin;
            BaseEffect attackEffect = Instantiate(AttackEffect).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            activeModel.Damage = dmg;
            activeModel.Effect = attackEffect;
            // Poison (tag 0) and fatigue (tag 2) are fresh copies of their prefabs. Each lasts 3
            // rounds and lands on the target.
            BuffBase poison = Instantiate(poisonBuff).GetComponent<BuffBase>();
            BuffModel poisonModel = new BuffModel { Buff = poison, BuffTarget = BuffModel.Target.Target, Tag = 0, Round = 3 };
            activeModel.Buffs.Add(poisonModel);
            BuffBase fatigue = Instantiate(fatigueBuff).GetComponent<BuffBase>();
            BuffModel fatigueModel = new BuffModel { Buff = fatigue, BuffTarget = BuffModel.Target.Target, Tag = 2, Round = 3 };
            activeModel.Buffs.Add(fatigueModel);
            result[0] = activeModel;
            return result;
        }
        else if(attacktype == 1)
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            var dmg = DamageOrigin;
            BaseEffect attackEffect = Instantiate(jumpEffect).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            // Integer division halves the damage, so 15 becomes 7.
            activeModel.Damage = dmg/2;
            activeModel.Effect = attackEffect;
            BuffBase poison = Instantiate(poisonBuff).GetComponent<BuffBase>();
            BuffModel poisonModel = new BuffModel { Buff = poison, BuffTarget = BuffModel.Target.Target, Tag = 0, Round = 3 };
            activeModel.Buffs.Add(poisonModel);
            result[0] = activeModel;
            return result;
        }
        else
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            // The summon deals no damage. Unlike the other two attacks, its effect also receives
            // the battle manager.
            var dmg = 0;
            BaseEffect attackEffect = Instantiate(summonEffect).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            attackEffect.SetBattleManager(Battle_Manager);
            activeModel.Damage = dmg;
            activeModel.Effect = attackEffect;
            result[0] = activeModel;
            return result;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

}
