/*
 * Implements the delayed heal. It does nothing while active, and heals the player by the stored
 * amount when it ends on the player side. On ending it also spawns showPrefab at the target's
 * position and plays healClip through the AudioSource fetched in Init. The enemy side never
 * activates and has an empty description.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;

/// <summary>
/// 延迟治疗
/// </summary>
public class DelayHealBuffScript : BuffBase
{
    [SerializeField]
    private AudioClip healClip;

    [SerializeField]
    private GameObject showPrefab;
    
    private AudioSource Audio;
    /// <summary>
    /// The amount healed on expiry, taken from the tag in Init. Repeat applications add to it.
    /// </summary>
    private int heal;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        base.Init(tag, blocklist, target, round);
        // The AudioSource is looked up here rather than in Start, so it is ready before PlayerOver
        // can play healClip.
        Audio = GetComponent<AudioSource>();
        heal = tag;
    }
    public override string EnemyDesc()
    {
        return string.Empty;
    }


    public override int GetTag()
    {
        return heal;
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
        // The description shows the remaining rounds first and the heal amount second.
        return string.Format(Local.GetBuffText(BuffText.DelayHealBuffDesc), CurrentRound, heal);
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
    }

    protected override bool PlayerCheckActive()
    {
        return false;
    }

    protected override void PlayerOver()
    {
        // The whole stored amount is applied once, at expiry, rather than spread over rounds.
        GameManager.Instance.PlayerInfo.Heal(heal, 0);
        var temp = Instantiate(showPrefab);
        temp.transform.position = Target.transform.position;
        AudioHelper.PlayOneShot(Audio, healClip, 1.0f);
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        if (same is DelayHealBuffScript)
        {
            var sam = same as DelayHealBuffScript;
            // The amounts add up but the duration is not changed, so a 5 heal merged with an 8
            // heal restores 13 when the original timer runs out.
            this.heal += sam.heal;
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
