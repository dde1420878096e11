/*
 * Defines a stationary enemy with a fixed 80 HP, no damage and no action points. CheckAttackRange
 * returns false for every position, so it never reports a target in range.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using UnityEngine.UI;
using Assets.Script.Main;

public class DragonStoneManager : EnemyBaseBlock
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    protected override void OnInit()
    {
        DamageOrigin = 0;
        HpOrigin = 80;
        ShieldOrigin = 0;
        ActionPoint = 0;
        AttackRange = 1;
        base.OnInit();
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        return false;
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_DragonStoneDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_DragonStone);
    }
}
