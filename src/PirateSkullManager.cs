/*
 * Pirate skull enemy that picks between close melee hits and a ranged double throw.
 * CheckAttackRange sets attackType from the target's distance. CalcEnemyAttack reads that field
 * and builds either one hit per remaining action point or a single throw.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
/// <summary>
/// 海盗骷髅
/// </summary>
public class PirateSkullManager : EnemyBaseBlock
{
    /// <summary>
    /// 0 is the melee combo and 1 the double throw. The value is kept between calls.
    /// </summary>
    int attackType = 0;
    /// <summary>
    /// Outer limit for the throw. Melee uses AttackRange, which is 1.
    /// </summary>
    int longAttackRange = 3;
    [SerializeField]
    BaseEffect doubleThrowEffect;

    protected override void OnInit()
    {
        // Damage is 6 or 7 and HP is 10 to 14, because the integer Random.Range leaves out its
        // upper bound.
        DamageOrigin = Random.Range(6,8);
        HpOrigin = Random.Range(10,15);
        ShieldOrigin = 0;
        ActionPoint = 3;
        AttackRange = 1;
        base.OnInit();
    }
    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_PirateSkullDesc);
    }
    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_PirateSkull);
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        BaseBlock target = Target;
        // While charging, the check passes at once and leaves attackType as it was, so the last
        // choice is used again.
        if(AttackType == EnemyAttackType.Charging)
        {
            return true;
        }
        if(xrange>longAttackRange || yrange > longAttackRange)
        {
            return false;
        }
        if(xrange<= AttackRange && yrange <= AttackRange)
        {
            attackType = 0;
            return true;
        }
        // Between 1 and 3 tiles, the throw happens only half the time. Otherwise the skull reports
        // no attack.
        float rate = Random.Range(0, 1f);
        if(rate<0.5f)
        {
            attackType = 1;
            return true;
        }
        return false;
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attackType==0)
        {
            // Each remaining action point becomes a separate hit of the current Damage. For
            // example, 2 AP fills entries 0 and 1 of the three-slot array.
            BlockActiveModel[] result = new BlockActiveModel[3];
            for (int i = 0; i < currentAP; i++)
            {
                BlockActiveModel activeModel = new BlockActiveModel();
                int dmg = Damage;
                BaseEffect attackEffect = Instantiate(AttackEffect).GetComponent<BaseEffect>();
                attackEffect.Init(this, Target, Blocks);
                activeModel.Damage = dmg;
                activeModel.Effect = attackEffect;
                result[i] = activeModel;
            }
            return result;
        }
        else
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            int dmg = Damage;
            BaseEffect attackEffect = Instantiate(doubleThrowEffect).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            activeModel.Damage = dmg;
            activeModel.Effect = attackEffect;
            result[0] = activeModel;
            return result;
        }
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
