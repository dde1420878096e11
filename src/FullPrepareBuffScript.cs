/*
 * Implements full preparation for the player. When it begins, it raises the player's maximum
 * shield by the tag and tops the current shield up to the new maximum. When it ends, only the
 * maximum is lowered again. It never activates on a round, and it has no effect on enemies or
 * other targets.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;

/// <summary>
/// 全力准备
/// </summary>
public class FullPrepareBuffScript : Assets.Script.Buff.BuffBase
{
    private int shieldAdd;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        shieldAdd = tag;
        base.Init(tag, blocklist, target, round);
    }

    public override string EnemyDesc()
    {
        return string.Empty;
    }

    public override int GetTag()
    {
        return shieldAdd;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
    }


    public override string OtherDesc()
    {
        return string.Empty;
    }

    public override string PlayerDesc()
    {
        return Local.GetBuffText(BuffText.FullPrepareBuffDesc);
    }

    protected override void EnemyActive()
    {
    }

    protected override void EnemyBegin()
    {
    }

    protected override bool EnemyCheckActive()
    {
        return false;
    }

    protected override void EnemyOver()
    {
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

    protected override void OtherOver()
    {
    }

    protected override void PlayerActive()
    {
       
    }

    protected override void PlayerBegin()
    {
        // Worked example: with ShieldMax 10, CurrentShield 4 and shieldAdd 5, the maximum becomes
        // 15 and 11 shield is added over a 0.5 second animation.
        GameManager.Instance.PlayerInfo.ShieldMax += shieldAdd;
        // If the shield is already at or above the new maximum, nothing is added.
        if (GameManager.Instance.PlayerInfo.CurrentShield < GameManager.Instance.PlayerInfo.ShieldMax)
        {
            int add = GameManager.Instance.PlayerInfo.ShieldMax -
                      GameManager.Instance.PlayerInfo.CurrentShield;
            GameManager.Instance.PlayerInfo.AddCombatShield(add, new AnimationConfig { AnimationTime = 0.5f });
        }
    }

    protected override bool PlayerCheckActive()
    {
        return false;
    }

    protected override void PlayerOver()
    {
        // The current shield is not reduced here, so it can stay above the lowered maximum until
        // something else changes it.
        GameManager.Instance.PlayerInfo.ShieldMax -= shieldAdd;
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        if (same is FullPrepareBuffScript)
        {
            var sam = same as FullPrepareBuffScript;
            // A repeat application refreshes the duration rather than extending it. The new
            // ActiveRound replaces CurrentRound only when it is longer, and the shield bonus is
            // not applied a second time.
            if (sam.ActiveRound > this.CurrentRound)
            {
                CurrentRound = sam.ActiveRound;
            }
        }
        return false;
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
