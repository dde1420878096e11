/*
 * Holds a frost shield value on an enemy, stored from the tag and shown in the enemy description.
 * None of its hooks changes any stat; absorb is only exposed through GetTag and EnemyDesc.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;

/// <summary>
/// 寒霜盾
/// </summary>
public class FrostShieldBuffScript : Assets.Script.Buff.BuffBase
{

    /// <summary>
    /// The default of 30 applies only until Init replaces it with the tag.
    /// </summary>
    private int absorb = 30;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        // The value is assigned before base.Init, so it is already set while the base setup runs.
        absorb = tag;
        base.Init(tag, blocklist, target, round);
    }

    public override string EnemyDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.FrostShieldBuffDesc), absorb);
    }

    public override int GetTag()
    {
        return absorb;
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

    /// <summary>
    /// This returns false on every side, and the active hooks are empty, so the buff never acts on
    /// a round by itself.
    /// </summary>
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
