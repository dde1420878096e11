/*
 * A passive marker: every check returns false and every hook is empty, so it changes no stats and
 * wounds nothing. Its only output is the enemy description text. The player and other descriptions
 * are empty strings, and the tag is 0.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using System;
using UnityEngine;

public class WolfEyeBuffScript : BuffBase
{
    public override string EnemyDesc()
    {
        return Local.GetBuffText(BuffText.WolfGazeBuffDesc);
    }

    public override int GetTag()
    {
        return 0;
    }

    /// <summary>
    /// Linking does nothing, so a link from this buff triggers no effect on ActiveSource.
    /// </summary>
    public override void LinkActive(BaseBlock ActiveSource)
    {
    }

    public override string OtherDesc()
    {
        return String.Empty;
    }

    public override string PlayerDesc()
    {
        return String.Empty;
    }

    override protected void EnemyActive()
    {
    }

    override protected void EnemyBegin()
    {
    }

    override protected bool EnemyCheckActive()
    {
        return false;
    }

    override protected void EnemyOver()
    {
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
    }

    /// <summary>
    /// The player check is false like the others, so even a player target never reaches the empty
    /// PlayerActive.
    /// </summary>
    override protected bool PlayerCheckActive()
    {
        return false;
    }

    override protected void PlayerOver()
    {
    }
}
