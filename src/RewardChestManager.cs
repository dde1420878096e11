/*
 * Defines the reward chest event block. It sets the BlockReward event type before the shared event
 * setup runs, supplies its name and description from the event text table, and has no upgrade
 * step.
 */
using UnityEngine;
    using Assets.Script.Common;
    using UnityEngine.UI;

public class RewardChestManager : Assets.Script.Block.Base.EventBaseBlock {
    public override string GetDesc()
    {
        return Local.GetEventText(EventText.R_RewardChestDesc);
    }


    public override string GetName()
    {
        return Local.GetEventText(EventText.R_RewardChest);
    }

    protected override void OnInit()
    {
        // The event type is set before base.OnInit so that the shared setup already sees
        // BlockReward.
        Eventtype = Assets.Script.Common.EventType.BlockReward;
        base.OnInit();
    }

    protected override void SetUpgrade()
    {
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
