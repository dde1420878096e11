/*
 * Defines a zero-damage enemy with 50 to 74 HP and one action point. CheckAttackRange returns true
 * for every input, so distance never stops it from attacking, and the attack itself comes from the
 * base class.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Data;
using Assets.Script.Common;

public class PoisonMushroomManager : EnemyBaseBlock
{

    protected override void OnInit()
    {
        DamageOrigin = 0;
        HpOrigin = Random.Range(50, 75);
        ShieldOrigin = 0;
        ActionPoint = 1;
        AttackRange = 3;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_PoisonMushroomDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_PoisonMushroom);
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        return true;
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
