/*
 * Defines the bonfire event block. It sets the Bonfire event type during initialisation and hides
 * its serialized fireflies object before running the shared activation animation. Its name and
 * description come from the event text table.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class BonfireManager : EventBaseBlock
{

    [SerializeField]
    private GameObject fireflies;
    protected override void OnInit()
    {
        Eventtype = Assets.Script.Common.EventType.Bonfire;
        base.OnInit();
    }

    public override void ActivedAnimation(Canvas UICanvas,GameObject  BlockContainer)
    {
        // The fireflies are switched off before the base animation runs, so they are not visible
        // while the block plays its activated state.
        fireflies.SetActive(false);
        base.ActivedAnimation(UICanvas, BlockContainer);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void SetUpgrade()
    {
    }

    public override string GetDesc()
    {
        return Local.GetEventText(EventText.R_BonfireDesc);
    }

    public override string GetName()
    {
        return Local.GetEventText(EventText.R_Bonfire);
    }
}
