/*
 * Marks an enemy with ghost shift. It carries no value, so its tag is 0, and it only supplies an
 * enemy description. Every hook is empty and every activation check returns false, so this class
 * itself changes nothing during play.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;

/// <summary>
/// 闪避
/// </summary>
public class GhostShiftBuffScript : BuffBase
{
    public override string EnemyDesc()
    {
        return Local.GetBuffText(BuffText.GhostShiftBuffDesc);
    }

    public override int GetTag()
    {
        // There is no stored value; 0 is returned for every instance.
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

    /// <summary>
    /// Because every check returns false and the active hooks are empty, the buff never acts on a
    /// round by itself.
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
