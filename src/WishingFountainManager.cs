/*
 * Defines the wishing fountain event block. It sets the WishingFountain event type before the
 * shared event setup runs, supplies its name and description from the event text table, and has no
 * upgrade step.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class WishingFountainManager : EventBaseBlock
{
    protected override void OnInit()
    {
        // The event type is set before base.OnInit so that the shared setup already sees
        // WishingFountain.
        Eventtype = Assets.Script.Common.EventType.WishingFountain;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEventText(EventText.R_WishingFountainDesc);
    }

    public override string GetName()
    {
        return Local.GetEventText(EventText.R_WishingFountain);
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
