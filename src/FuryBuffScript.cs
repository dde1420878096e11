/*
 * Implements fury. The buff raises its target's damage by a percentage while it lasts, and on the
 * player side it also costs a fixed amount of health each round. Both values are packed into the
 * tag. Each Begin computes an integer bonus and stores it, and the matching Over subtracts exactly
 * that amount again. The enemy side activates but does nothing, so enemies only gain damage.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;

/// <summary>
/// 狂击，多伤害，每回合消耗一定HP
/// </summary>
public class FuryBuffScript : BuffBase
{
    /// <summary>
    /// The damage increase in percent, from tag / 10.
    /// </summary>
    private int increaseDamge;
    /// <summary>
    /// The health lost each round, from tag % 10, so it is always between 0 and 9.
    /// </summary>
    private int woundPerRound;
    /// <summary>
    /// The rounded bonus actually added, kept so that EnemyOver and PlayerOver remove the same
    /// number even if the damage has changed in between.
    /// </summary>
    private int enemyincrease;
    private int playerincrease;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        // Worked example: a tag of 253 gives a 25% damage increase and 3 wound per round.
        this.increaseDamge = tag / 10;
        this.woundPerRound = tag % 10;
        base.Init(tag, blocklist, target, round);
    }

    public override int GetTag()
    {
        // Packs the two values back into the tag form, so 25 and 3 give 253 again.
        return increaseDamge * 10 + woundPerRound;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
    }

    protected override void EnemyActive()
    {
    }

    protected override void EnemyBegin()
    {
        var targetn = Target as EnemyBaseBlock;
        float increasep = increaseDamge / 100f;
        // For example, a damage of 12 at 25% gives 3, so the damage becomes 15 and returns to 12
        // when the buff ends.
        enemyincrease = Mathf.RoundToInt(targetn.Damage * increasep);
        targetn.Damage += enemyincrease;
    }

    protected override bool EnemyCheckActive()
    {
       return true;
    }

    protected override void EnemyOver()
    {
        var targetn = Target as EnemyBaseBlock;
        targetn.Damage -= enemyincrease;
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
        // Indirect wound is applied on every activated round while the buff lasts.
        GameManager.Instance.PlayerInfo.IndirectWound(woundPerRound);
    }

    protected override void PlayerBegin()
    {
        float increasep = increaseDamge / 100f;
        playerincrease = Mathf.RoundToInt(GameManager.Instance.PlayerInfo.Damage * increasep);
        GameManager.Instance.PlayerInfo.Damage += playerincrease;
    }

    protected override bool PlayerCheckActive()
    {
        return true;
    }

    protected override void PlayerOver()
    {
        GameManager.Instance.PlayerInfo.Damage -= playerincrease;
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        if (same is FuryBuffScript)
        {
            var sam = same as FuryBuffScript;
            // A repeat application adds its ActiveRound to the remaining rounds. The percentage
            // and wound values of the new buff are ignored.
            CurrentRound += sam.ActiveRound;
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

    public override string PlayerDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.FuryBuffDesc), increaseDamge, woundPerRound);
    }

    public override string EnemyDesc()
    {
       return string.Format(Local.GetBuffText(BuffText.FuryBuffDesc),increaseDamge,woundPerRound);
    }

    public override string OtherDesc()
    {
        return string.Empty;
    }
}
