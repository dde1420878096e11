/*
 * A block buff. While it runs, it raises the target's ObstructRate by one and listens to the
 * target's OnObstruct event, spending one use per block; Over undoes both. The tag is the use
 * count, and 99 or more means it never counts down. When the uses run out, it calls WaitOver, so
 * the effect stops at once and the object is removed on the next round step. Begin and Over must
 * pair up so the rate and the handler are each added and removed once.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 格挡
/// </summary>
public class ObstructBuffScript : Assets.Script.Buff.BuffBase
{
    /// <summary>
    /// 次数
    /// </summary>
    private int times;


    public int Times
    {
        get
        {
            return times;
        }
    }
    /// <summary>
    /// 敌人
    /// </summary>
    private EnemyBaseBlock enemy;

    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        // For example, tag 2 allows two blocks, while 99 never decreases.
        times = tag;
        base.Init(tag, blocklist, target, round);
    }
    public override int GetTag()
    {
        return times;
    }
    public override void LinkActive(BaseBlock ActiveSource)
    {

    }

    protected override void EnemyActive()
    {

    }

    protected override void EnemyBegin()
    {
        enemy = Target as EnemyBaseBlock;
        enemy.ObstructRate++;
        enemy.OnObstruct += Enemy_OnObstruct;
    }

    private void Enemy_OnObstruct(EnemyBaseBlock sender)
    {
        // Each block spends one use. At 0 the buff ends through WaitOver, whose Over call unhooks
        // this handler, and IsWaitOver prevents a second end.
        if (times < 99)
        {
            times--;
            if (times <= 0 && !IsWaitOver)
            {
                WaitOver();
            }
        }
    }

    protected override bool EnemyCheckActive()
    {
        return true;
    }
    protected override void OtherActive()
    {

    }

    protected override void OtherBegin()
    {

    }

    protected override bool OtherCheckActive()
    {
        return true;
    }

    protected override void PlayerActive()
    {

    }

    protected override void PlayerBegin()
    {
        GameManager.Instance.PlayerInfo.ObstructRate++;
        GameManager.Instance.PlayerInfo.OnObstruct += PlayerInfo_OnObstruct;
    }

    private void PlayerInfo_OnObstruct(Assets.Script.Data.Model.PlayerInfoModel sender)
    {
        if (times < 99)
        {
            times--;
            if (times <= 0 && !IsWaitOver)
            {
                WaitOver();
            }
        }
    }

    protected override bool PlayerCheckActive()
    {
        return true;
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        if (same is ObstructBuffScript)
        {
            var b = same as ObstructBuffScript;
            // Merging keeps the larger use count and the longer duration. The count restarts only
            // when the incoming ActiveRound is at least this one's.
            if (b.Times >= this.Times)
            {
                this.times = b.Times;
            }
            if (b.ActiveRound >= this.ActiveRound)
            {
                this.CurrentRound = this.ActiveRound = b.ActiveRound;
            }
        }


        return false;
    }

    protected override void PlayerOver()
    {
        GameManager.Instance.PlayerInfo.ObstructRate--;
        GameManager.Instance.PlayerInfo.OnObstruct -= PlayerInfo_OnObstruct;
    }

    protected override void EnemyOver()
    {
        enemy.ObstructRate--;
        enemy.OnObstruct -= Enemy_OnObstruct;
    }

    protected override void OtherOver()
    {

    }

    public override string PlayerDesc()
    {
        // At 99 or more uses, the text for unlimited blocking is used.
        if (times < 99)
        {
            return string.Format(Local.GetBuffText(BuffText.ObstructBuffDesc), times);
        }
        return Local.GetBuffText(BuffText.ObstructBuffDesc1);
    }

    public override string EnemyDesc()
    {
        if (times < 99)
        {
            return string.Format(Local.GetBuffText(BuffText.ObstructBuffDesc), times);
        }
        return Local.GetBuffText(BuffText.ObstructBuffDesc1);
    }

    public override string OtherDesc()
    {
        return string.Empty;
    }
}
