using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;

/// <summary>
/// Enemy with no behaviour of its own; everything it does comes from EnemyBaseBlock.
/// </summary>
public class FortressMageManager : EnemyBaseBlock {

    // EnemyText has no FortressMage entry, so the name is given here and there is no description.
    public override string GetName()
    {
        return "要塞法师";
    }

    public override string GetDesc()
    {
        return string.Empty;
    }

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {

    }
}
