/*
 * An enemy block whose CalcEnemyAttack measures the target distance itself with GetTargetRange
 * before choosing an attack. An adjacent target gets a push explosion at half of DamageOrigin.
 * Otherwise, a random roll with equal odds picks either the base attack or a second attack at
 * twice DamageOrigin that also applies attackbuff2 to the target for 3 rounds.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;

public class MageSkullManager : EnemyBaseBlock
{
    [SerializeField]
    private BaseEffect attackEffect2;

    [SerializeField]
    private BuffBase attackbuff2;

    [SerializeField]
    private BaseEffect pushExlpsionEffect;

    [SerializeField]
    private BaseEffect portal;

    protected BaseEffect AttackEffect2
    {
        get { return attackEffect2; }
    }

    protected BuffBase Attackbuff2
    {
        get { return attackbuff2; }
    }

    protected override void OnInit()
    {
        // The int ranges exclude the upper bound, so damage is 8 to 9, HP is 50 to 74 and shield
        // is 20 to 29.
        DamageOrigin = UnityEngine.Random.Range(8, 10);
        HpOrigin = UnityEngine.Random.Range(50, 75);
        ShieldOrigin = UnityEngine.Random.Range(20, 30);
        ActionPoint = 2;
        AttackRange = 3;
        RewardRate = 0;
        base.OnInit();
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        float xrange, yrange;
        int xdir = 0;
        int ydir = 0;
        GetTargetRange(out xrange, out xdir,out yrange,out ydir);

        // Adjacency includes diagonals, since both axes are only required to be within 1.
        if(xrange <= 1 && yrange <= 1)
        {
            BlockActiveModel[] ret1 = new BlockActiveModel[1];
            BlockActiveModel ret0 = new BlockActiveModel();

            // This uses DamageOrigin rather than Damage, and integer division truncates, so 9
            // gives 4.
            int d0 = this.DamageOrigin / 2;
            BaseEffect e0 = Instantiate(this.pushExlpsionEffect).GetComponent<BaseEffect>();
            e0.Init(this, this.Target, this.Blocks);

            ret0.Damage = d0;
            ret0.Effect = e0;

            ret1[0] = ret0;
            return ret1;
        }


        // Range(0, 2) returns 0 or 1, giving each branch equal odds.
        int ran = UnityEngine.Random.Range(0, 2);
        if (ran == 0)
        {
            return base.CalcEnemyAttack(currentAP);
        }
        else
        {
            BlockActiveModel[] ret1 = new BlockActiveModel[1];
            BlockActiveModel ret0 = new BlockActiveModel();

            // Also based on DamageOrigin, so 8 gives 16.
            int d0 = this.DamageOrigin * 2;
            BaseEffect e0 = Instantiate(this.AttackEffect2).GetComponent<BaseEffect>();
            e0.Init(this, this.Target, this.Blocks);

            ret0.Damage = d0;
            ret0.Effect = e0;

            BuffBase buff = Instantiate(this.Attackbuff2).GetComponent<BuffBase>();
            // The buff is a fresh instance for each attack, aimed at the target, with Tag 2 and
            // lasting 3 rounds.
            BuffModel buffmodel = new BuffModel() { Buff = buff,BuffTarget = BuffModel.Target.Target,Tag = 2,Round = 3 };
            ret0.Buffs.Add(buffmodel);

            ret1[0] = ret0;
            return ret1;
        }
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_MageSkullDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_MageSkull);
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
