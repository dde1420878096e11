/*
 * Defines the brick event block, an inert block. Its main, link-fit and link-next types are all
 * None, and it needs no step-ready state. It also makes sure that the shared block-slot-count
 * prefab has been loaded into Global.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class BrickManager : EventBaseBlock
{
    public override string GetDesc()
    {
        return Local.GetEventText(EventText.R_BrickDesc);
    }

    

    public override string GetName()
    {
        return Local.GetEventText(EventText.R_Brick);
    }

    /// <summary>
    /// Unlike the other event blocks, this one does not call base.OnInit; all of its setup happens
    /// here.
    /// </summary>
    protected override void OnInit()
    {
        Eventtype = Assets.Script.Common.EventType.Brick;
        MainType = BlockType.None;
        LinkFitType = new[] { BlockType.None };
        LinkNextType = BlockType.None;
        NeedStepReady = false;
        // The prefab is loaded from Resources only once. Any later brick reuses the reference
        // already stored in Global.
        if (Global.BlockSlotCount == null)
        {
            Global.BlockSlotCount = (Resources.Load("Prefab/Block/blockSlotCount") as GameObject);
        }
    }

    public override float Show(float delay)
    {
        // The collider object is scaled to zero before base.Show runs, so the brick starts at zero
        // size.
        Coll.gameObject.transform.localScale = Vector3.zero;
       return base.Show(delay);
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
