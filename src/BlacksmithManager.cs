/*
 * Defines the blacksmith event block: on initialisation it tags itself with the Blacksmith event
 * type before the shared event setup runs. It supplies its name and description from the event
 * text table, and has no upgrade step.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class BlacksmithManager : EventBaseBlock
{
    protected override void OnInit()
    {
        // The event type is set before base.OnInit so that the shared setup already sees
        // Blacksmith.
        Eventtype = Assets.Script.Common.EventType.Blacksmith;
        base.OnInit();
    }

    public override string GetDesc()
    {
       return Local.GetEventText(EventText.R_BlacksmithDesc);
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

    public override string GetName()
    {
       return Local.GetEventText(EventText.R_Blacksmith);
    }
}
