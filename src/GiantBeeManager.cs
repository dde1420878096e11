/*
 * Defines a ranged enemy with 2 action points that keeps its distance. CheckAttackRange records in
 * movetype whether the target is too close or too far, and PathSelect reads that value to walk
 * toward or away from it. Its attack deals DamageOrigin and adds a 3-round poison buff on the
 * target.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Data;
using Assets.Script.Effect;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Buff;
using Assets.Script.Common;

public class GiantBeeManager : EnemyBaseBlock
{
    [SerializeField]
    private BuffBase poisonBuff;

    protected override void OnInit()
    {
        DamageOrigin = Random.Range(3, 5);
        HpOrigin = Random.Range(13, 16);
        ShieldOrigin = 0;
        ActionPoint = 2;
        AttackRange = 3;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_GiantBeeDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_GiantBee);
    }

    private int movetype;

    

    /// <summary>
    /// The too-close test comes first: xrange 1 and yrange 2 set movetype 0 with no attack, xrange
    /// 3 and yrange 1 attack, and xrange 5 sets movetype 1. An attack needs at least one range
    /// above 2 and both ranges within 3.
    /// </summary>
    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if(xrange <= 2 && yrange <= 2)
        {
            movetype = 0;
            return false;
        }
        
        if (xrange <= AttackRange && yrange <= AttackRange)
        {
            return true;
        }

        movetype = 1;
        return false;
    }

    protected override IEnumerator PathSelect(float xrange, float yrange, int xdir, int ydir)
    {
        // movetype starts at 0, so without an earlier CheckAttackRange call the reversed
        // directions are used.
        if (movetype == 1)
        {
            yield return StartCoroutine(base.PathSelect(xrange, yrange, xdir, ydir));
        }
        else
        {
            yield return StartCoroutine(base.PathSelect(xrange, yrange, -xdir, -ydir));
        }
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        BlockActiveModel[] activelist = new BlockActiveModel[1];
        BlockActiveModel active = new BlockActiveModel();
        // The roll from OnInit is used directly here, not the Damage property.
        int damage = DamageOrigin;

        BaseEffect effect = Instantiate(AttackEffect).GetComponent<BaseEffect>();
        effect.Init(this, Target, Blocks);
        active.Damage = damage;
        active.Effect = effect;

        BuffBase buffPre = Instantiate(poisonBuff).GetComponent<BuffBase>();

        BuffModel bm = new BuffModel()
        {
            Buff = buffPre,
            BuffTarget = BuffModel.Target.Target,
            Tag = 0,
            Round = 3
        };

        active.Buffs.Add(bm);

        activelist[0] = active;

        return activelist;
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
