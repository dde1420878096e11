/*
 * A thorns buff for the player. The tag is a percentage that Begin adds to
 * PlayerInfo.ReflectDamageRate and Over removes, so 30 adds 0.3. It never triggers on round steps
 * and only counts down. On enemies and other blocks, every hook is empty.
 */
using Assets.Script.Block.Base;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

public class ThornsBuffScript : Assets.Script.Buff.BuffBase
{
    private int rate;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        this.rate = tag;
        base.Init(tag, blocklist, target, round);
    }
    public override string EnemyDesc()
    {
        return string.Empty;
    }

    public override int GetTag()
    {
        return rate;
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
        return string.Format(Assets.Script.Common.Local.GetBuffText(Assets.Script.Common.BuffText.ThornsBuffDesc), this.rate);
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
        // Over subtracts rate as it stands at that point, so a rate raised by AddSame is removed
        // in full.
        GameManager.Instance.PlayerInfo.ReflectDamageRate += rate / 100.0f;
    }

    protected override bool PlayerCheckActive()
    {
        return false;
    }

    protected override void PlayerOver()
    {
        GameManager.Instance.PlayerInfo.ReflectDamageRate -= rate / 100.0f;
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        if (same is ThornsBuffScript)
        {
            var thornssame = same as ThornsBuffScript;
            // Only a higher incoming rate replaces this one; a lower one leaves it.
            if (thornssame.GetTag() > this.GetTag())
            {
                // A buff that is stacked onto has begun and not ended, so on the player Begin has
                // added the old rate; the difference is applied to ReflectDamageRate.
                if (Target.MainType == Assets.Script.Common.BlockType.Player)
                {
                    GameManager.Instance.PlayerInfo.ReflectDamageRate += (thornssame.GetTag() - this.rate) / 100.0f;
                }
                this.rate = thornssame.GetTag();
            }
            // Rounds are refreshed only when the incoming ActiveRound exceeds what remains: 2 left
            // and 3 incoming gives 3.
            if (thornssame.ActiveRound > this.CurrentRound)
            {
                this.CurrentRound = thornssame.ActiveRound;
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
