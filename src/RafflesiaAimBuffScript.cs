/*
 * Acts only when linked: LinkActive builds a new buff from Global.RafflesiaAimBuff. The new buff
 * is initialised on ActiveSource with tag 0 and 2 rounds and added to the player's buffs using the
 * current target's Battle_Manager. Every check returns false and all hooks are empty. Stacking
 * only extends the duration, and explosionStack is used only in the player description.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;

public class RafflesiaAimBuffScript : BuffBase
{
    /// <summary>
    /// Appears only as the number in PlayerDesc.
    /// </summary>
    public int explosionStack = 20;

    public override string EnemyDesc()
    {
        return string.Empty;
    }

    public override int GetTag()
    {
        return 0;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
        BuffBase obj = null;
        var prefab = Global.RafflesiaAimBuff;
        // Without a prefab the link does nothing, and no buff is added.
        if (prefab == null)
        {
            return;
        }
        GameObject ins = GameObject.Instantiate(prefab);
        if (ins == null)
        {
            return;
        }
        obj = ins.GetComponent<BuffBase>();
        // This 2-round duration matches the 2 rounds that AddSame adds per merge.
        obj.Init(0, BlockList, ActiveSource, 2);
        Assets.Script.Main.GameManager.Instance.PlayerInfo.AddBuff(obj, this.Target.Battle_Manager);
    }

    public override string OtherDesc()
    {
        return Local.GetBuffText(BuffText.RafflesiaAimBuffDesc_0);
    }

    public override string PlayerDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.RafflesiaAimBuffDesc),this.explosionStack);
    }

    override protected void EnemyActive()
    {
    }

    override protected void EnemyBegin()
    {
    }

    override protected bool EnemyCheckActive()
    {
        return false;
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

    /// <summary>
    /// The incoming buff is ignored. Each merge adds 2 rounds and returns false.
    /// </summary>
    public override bool AddSame(BuffBase same)
    {
        this.CurrentRound += 2;
        return false;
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
