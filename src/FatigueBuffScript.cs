/*
 * Lowers the target's attack damage while the buff lasts: the begin hook subtracts DmgDesc and the
 * over hook adds the same amount back. The player's value lives in GameManager's PlayerInfo, and
 * an enemy's is on its EnemyBaseBlock. The subtraction is clamped so the stat never goes below
 * zero. Merging another fatigue only lengthens the duration.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FatigueBuffScript : BuffBase
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Amount taken from the damage stat. It is replaced by the Init tag and can shrink further
    /// when clamped in a begin hook.
    /// </summary>
    private int DmgDesc = 2;

    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        this.DmgDesc = tag;
        base.Init(tag, blocklist, target, round);
    }
    public override string EnemyDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.FatigueBuffDesc1), this.DmgDesc);
    }

    public override int GetTag()
    {
        return this.DmgDesc;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
    }

    public override string OtherDesc()
    {
        return String.Empty;
    }

    public override string PlayerDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.FatigueBuffDesc), this.DmgDesc);
    }

    override protected void EnemyActive()
    {
    }

    override protected void EnemyBegin()
    {
        if (this.Target.MainType == BlockType.Enemy)
        {
            EnemyBaseBlock ebb = this.Target as EnemyBaseBlock;
            // Clamp example: Damage 1 with DmgDesc 2 sets DmgDesc to 1, so Damage becomes 0 and
            // EnemyOver later restores exactly 1. The clamped value stays, so GetTag and the
            // descriptions then show 1.
            if (ebb.Damage - this.DmgDesc < 0)
            {
                this.DmgDesc = ebb.Damage;
            }
            ebb.Damage -= this.DmgDesc;
        }
    }

    /// <summary>
    /// The enemy check is false while the player check is true. Both active hooks are empty, so the
    /// buff acts only through its begin and over hooks.
    /// </summary>
    override protected bool EnemyCheckActive()
    {
        return false;
    }

    override protected void EnemyOver()
    {
        if (this.Target.MainType == BlockType.Enemy)
        {
            EnemyBaseBlock ebb = this.Target as EnemyBaseBlock;
            ebb.Damage += this.DmgDesc;
        }
    }

    override protected void OtherActive()
    {
    }

    override protected void OtherBegin()
    {
    }

    override protected bool OtherCheckActive()
    {
        return false;
    }

    override protected void OtherOver()
    {
    }

    override protected void PlayerActive()
    {
    }

    override protected void PlayerBegin()
    {
        if (this.Target.MainType == BlockType.Player)
        {
            // This is the same clamp as the enemy side, applied to PlayerInfo.Damage.
            if (Assets.Script.Main.GameManager.Instance.PlayerInfo.Damage - this.DmgDesc < 0)
            {
                this.DmgDesc = Assets.Script.Main.GameManager.Instance.PlayerInfo.Damage;
            }
            Assets.Script.Main.GameManager.Instance.PlayerInfo.Damage -= this.DmgDesc;
        }
    }

    override protected bool PlayerCheckActive()
    {
        return true;
    }

    override protected void PlayerOver()
    {
        if (this.Target.MainType == BlockType.Player)
        {
            Assets.Script.Main.GameManager.Instance.PlayerInfo.Damage += this.DmgDesc;
        }
    }

    /// <summary>
    /// The incoming buff's ActiveRound is added to the remaining rounds. Its DmgDesc is ignored,
    /// and the method returns false.
    /// </summary>
    public override bool AddSame(BuffBase same)
    {
        if (same is FatigueBuffScript)
        {
            FatigueBuffScript fatigue = same as FatigueBuffScript;
            this.CurrentRound += fatigue.ActiveRound;
        }
        return false;
    }
}
