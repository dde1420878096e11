/*
 * Implements the block buff, which raises the block rate of its target by one and counts down the
 * blocks it has left. When it begins, it subscribes to the player's or the enemy's OnBlock event.
 * Each block reported through that event spends one charge, and the last charge ends the buff
 * through WaitOver. The matching Over method takes back the block rate and unsubscribes. A tag of
 * 99 or more is treated as unlimited: it never counts down, and it uses a separate description
 * text.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;

/// <summary>
/// 格挡伤害
/// </summary>
public class BlockBuffScript :Assets.Script.Buff.BuffBase
{
    /// <summary>
    /// Remaining charges, taken from the tag in Init. Values of 99 and above are never decremented.
    /// </summary>
    private int times;
    public int Times
    {
        get { return times; }
    }

    /// <summary>
    /// Set in EnemyBegin and read again in EnemyOver, so EnemyOver relies on EnemyBegin having run
    /// first.
    /// </summary>
    private EnemyBaseBlock enemy;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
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
        // The +1 here is paired with the -1 in EnemyOver, so overlapping buffs stack and unwind
        // cleanly.
        enemy.BlockRate++;
        enemy.OnBlock += Enemy_OnBlock;
    }

    private void Enemy_OnBlock(EnemyBaseBlock sender)
    {
        // For example, with a tag of 2 the first block leaves 1 charge and the second reaches 0
        // and calls WaitOver. The IsWaitOver check stops any further blocks from calling it a
        // second time.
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
       return false;
    }

    protected override void PlayerActive()
    {

    }

    protected override void PlayerBegin()
    {
        GameManager.Instance.PlayerInfo.BlockRate++;
        GameManager.Instance.PlayerInfo.OnBlock += PlayerInfo_OnBlock;
    }

    private void PlayerInfo_OnBlock(PlayerInfoModel sender)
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

    /// <summary>
    /// Merges a repeat application by keeping the larger charge count and the later ActiveRound,
    /// and resets CurrentRound to that round. Charges are not added together, so 3 merged with 5
    /// gives 5, not 8.
    /// </summary>
    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    { 
        if (same is BlockBuffScript)
        {
            var sam = same as BlockBuffScript;
            if (sam.Times >= Times)
            {
                this.times = sam.Times;
            }
            if (sam.ActiveRound >= this.ActiveRound)
            {
                CurrentRound = this.ActiveRound = sam.ActiveRound;
            }
        }
        return false;
    }

    protected override void PlayerOver()
    {
        GameManager.Instance.PlayerInfo.BlockRate--;
        GameManager.Instance.PlayerInfo.OnBlock -= PlayerInfo_OnBlock;
    }
    protected override void EnemyOver()
    {
        enemy.BlockRate--;
        enemy.OnBlock -= Enemy_OnBlock;
    }

    protected override void OtherOver()
    {
    }

    public override string PlayerDesc()
    {
        if (times < 99)
            return string.Format(Local.GetBuffText(BuffText.BlockBuffDesc), times);
        else
        {
            return Local.GetBuffText(BuffText.BlockBuffDesc1);
        }
    }

    public override string EnemyDesc()
    {
        if (times < 99)
            return string.Format(Local.GetBuffText(BuffText.BlockBuffDesc), times);
        else
        {
            return Local.GetBuffText(BuffText.BlockBuffDesc1);
        }
    }

    public override string OtherDesc()
    {
        return string.Empty;
    }
}
