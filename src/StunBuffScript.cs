/*
 * Stuns enemies: the enemy check always passes, and each activation shows the stunShow effect and
 * then freezes the enemy with EnemyActionAuth.AllStop. The player and other checks are false and
 * their hooks are empty, so the buff does nothing to them. Its tag is always 0.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using System;
using UnityEngine;

public class StunBuffScript : BuffBase
{
    /// <summary>
    /// The prefab needs a BaseWoundEffect component, because EnemyActive reads it with
    /// GetComponent.
    /// </summary>
    [SerializeField]
    private GameObject stunShow;
    public override string EnemyDesc()
    {
        return Local.GetBuffText(BuffText.StunBuffDesc);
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
        return String.Empty;
    }

    public override string PlayerDesc()
    {
        return String.Empty;
    }

    override protected void EnemyActive()
    {
        BaseWoundEffect wound = Instantiate(this.stunShow).GetComponent<BaseWoundEffect>();
        // The first argument is null here, where other buffs pass the target twice.
        wound.Init(null, this.Target);
        wound.Effect();
        wound.DestorySelf();
        EnemyBaseBlock block = this.Target as EnemyBaseBlock;
        block.Freeze(EnemyActionAuth.AllStop);
    }

    override protected void EnemyBegin()
    {
    }

    override protected bool EnemyCheckActive()
    {
        return true;
    }

    override protected void EnemyOver()
    {
    }


    override protected void OtherActive()
    {
    }

    override protected void OtherBegin()
    {
    }

    override protected bool OtherCheckActive()
    {
        return false;
    }

    override protected void OtherOver()
    {
    }

    override protected void PlayerActive()
    {
    }

    override protected void PlayerBegin()
    {
    }

    override protected bool PlayerCheckActive()
    {
        return false;
    }

    override protected void PlayerOver()
    {
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
