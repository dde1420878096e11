/*
 * Implements a weak enemy that switches into a running state after surviving a hit while next to
 * its target. While running it takes only 1 damage per hit, stops attacking, paths away with
 * doubled action points and fades translucent. DirectWound starts the state, and CheckAttackRange
 * and PathSelect honour isRunning. StopAction ends the state once the target is at least
 * stopRunningRange tiles away by Manhattan distance.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using System.Collections;
using UnityEngine;

/// <summary>
/// 幽灵角色
/// </summary>
public class GhostManager : Assets.Script.Block.Base.EnemyBaseBlock
{
    [SerializeField]
    private BuffBase shiftBuffPrefab;
    [SerializeField]
    private Assets.Script.Effect.MainEffect.BaseEffect shiftEffectPrefab;

    /// <summary>
    /// 停止跑路的最短距离
    /// </summary>
    private int stopRunningRange = 5;

    /// <summary>
    /// True between StartRunning and StopRunning; read by DirectWound, CheckAttackRange and
    /// PathSelect.
    /// </summary>
    private bool isRunning;

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(5, 8);
        HpOrigin = UnityEngine.Random.Range(20, 25);
        ShieldOrigin = 0;
        ActionPoint = 2;
        AttackRange = 1;
        base.OnInit();
    }

    public override Assets.Script.Data.Model.DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
    {
        if (this.isRunning)
        {
            // While running every hit is reduced to 1 damage, with shield and health damage left
            // at their defaults.
            return base.DirectWound(origin, AcceptEffect, resultType, 1);
        }
        else
        {
            Assets.Script.Data.Model.DirectWoundResult result = base.DirectWound(origin, AcceptEffect, resultType, dmg, shieldDmg, healthDmg);
            // The adjacency test is against Target, not the attacker, and allows at most one tile
            // on each axis.
            if (!result.IsDead
                && Mathf.Abs(this.BattlePosX - this.Target.BattlePosX) <= 1
                && Mathf.Abs(this.BattlePosY - this.Target.BattlePosY) <= 1)
            {
                this.StartRunning();
            }
            return result;
        }
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if (isRunning)
        {
            // Running suppresses attacks entirely, so each turn is spent moving.
            return false;
        }
        return base.CheckAttackRange(xrange, xdir, yrange, ydir);
    }

    /// <summary>
    /// 按寻路结果移动
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator PathSelect(float xrange, float yrange, int xdir, int ydir)
    {
        if (!this.isRunning)
        {
            yield return StartCoroutine(base.PathSelect(xrange, yrange, xdir, ydir));
        }
        else
        {
            // Direction signs are flipped so the base pathing moves the other way.
            yield return StartCoroutine(base.PathSelect(xrange, yrange, -xdir, -ydir));
        }
    }

    protected override void StopAction()
    {
        // Example: ghost at (1,1) and target at (4,3) gives 3+2=5, which reaches stopRunningRange
        // and ends the run before the base turn end.
        if (Mathf.Abs(this.BattlePosX - this.Target.BattlePosX) + Mathf.Abs(this.BattlePosY - this.Target.BattlePosY) >= stopRunningRange)
        {
            this.StopRunning();
        }
        base.StopAction();
    }

    private void StartRunning()
    {
        isRunning = true;
        BuffBase shiftBuff = Instantiate(shiftBuffPrefab).GetComponent<BuffBase>();
        // The shift buff goes into BuffList; StopRunning finds it there by type to remove it.
        shiftBuff.Init(0, Battle_Manager.Blocks, this, 99);
        AddBuff(shiftBuff);
        // Fades the sprite toward half opacity; StopRunning runs the same call with the last two
        // values swapped.
        AnimationHelper.ChangeAlpha(ShowObjectSprite, 0.1f, 0, 1, 0.5f);
        Assets.Script.Effect.MainEffect.BaseEffect effect = Instantiate(this.shiftEffectPrefab);
        effect.Init(this, null, Battle_Manager.Blocks);
        effect.Run(true, WoundResultType.Normal);
        effect.DestorySelf();
        // Running doubles action points from 2 to 4; StopRunning restores 2.
        ActionPoint = 4;
    }

    private void StopRunning()
    {
        isRunning = false;
        BuffBase shiftBuff = BuffList.Find(t => t is GhostShiftBuffScript);
        if (shiftBuff != null)
        {
            BuffList.Remove(shiftBuff);
            Destroy(shiftBuff.gameObject);
        }
        AnimationHelper.ChangeAlpha(ShowObjectSprite, 0.1f, 0, 0.5f, 1);
        ActionPoint = 2;
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_GhostDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Ghost);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
