/*
 * Defines the Dwarf player block. It overrides DestorySelf with an empty body, so calling it does
 * nothing for this block.
 */
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Common;

public class DwarfManager : PlayerBaseBlock
{

    public override void DestorySelf()
    {
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.P_Dwarf);
    }

    protected override void OnInit()
    {
        base.OnInit();
    }
}
