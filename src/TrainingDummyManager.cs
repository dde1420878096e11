/*
 * Defines the training dummy event block. It sets the TrainningDummy event type before the shared
 * event setup runs, and takes its name and description from the event text table.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class TrainingDummyManager : EventBaseBlock
{
    protected override void OnInit()
    {
        // The event type is assigned before base.OnInit so that the shared setup already sees it.
        Eventtype = Assets.Script.Common.EventType.TrainningDummy;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEventText(EventText.R_TrainingDummyDesc);
    }

    public override string GetName()
    {
        return Local.GetEventText(EventText.R_TrainingDummy);
    }

    /// <summary>
    /// 不升级
    /// </summary>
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
