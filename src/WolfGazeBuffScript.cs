/*
 * An enemy marker buff whose hooks all do nothing. Its checks return false, so each round step
 * just lowers the count until the buff ends. It shows a description only on enemies and returns
 * empty text for players and other blocks.
 */
using Assets.Script.Block.Base;
using UnityEngine;

public class WolfGazeBuffScript : Assets.Script.Buff.BuffBase
{
    public override string EnemyDesc()
    {
        return Assets.Script.Common.Local.GetBuffText(Assets.Script.Common.BuffText.WolfGazeBuffDesc);
    }

    public override int GetTag()
    {
        return 0;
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
        return string.Empty;
    }

    protected override void EnemyActive()
    {
    }

    protected override void EnemyBegin()
    {
    }

    protected override bool EnemyCheckActive()
    {
        // With this false, no round runs EnemyActive or the pop tween; only the remaining rounds
        // change.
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
