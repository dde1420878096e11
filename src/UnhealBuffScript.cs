/*
 * Weakens healing and builds toward a max-HP loss. PlayerBegin takes DescRate from
 * PlayerInfo.HealRate and PlayerOver gives it back. CurrentRound works as a stack count that
 * merges increase. Once it reaches ExplosionStack, PlayerActive calls ExplosionBuffSelf, which
 * reaches the ExplosionBuff override and cuts max HP. LinkActive puts a new one-round copy from
 * the Global.UnhealBuff prefab on ActiveSource.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

public class UnhealBuffScript : BuffBase
{
    /// <summary>
    /// Amount taken from HealRate while active; 0.5 shows as "50%" in PlayerDesc.
    /// </summary>
    private float DescRate = 0.5f;
    /// <summary>
    /// Stack count at which PlayerActive triggers the explosion.
    /// </summary>
    private int ExplosionStack = 30;
    /// <summary>
    /// Max HP removed per explosion. It is set to 0 for good once HpMax is no higher than this
    /// value.
    /// </summary>
    private int MaxHpDesc = 2;
    public override string EnemyDesc()
    {
        return null;
    }
    /// <summary>
    /// The tag is passed on unused, and GetTag always returns 0.
    /// </summary>
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        base.Init(tag, blocklist, target, round);
    }
    public override int GetTag()
    {
        return 0;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
        BuffBase obj = null;
        var prefab = Global.UnhealBuff;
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
        obj.Init(0, BlockList, ActiveSource, 1);
        Assets.Script.Main.GameManager.Instance.PlayerInfo.AddBuff(obj, this.Target.Battle_Manager);
    }

    public override string OtherDesc()
    {
        return Local.GetBuffText(BuffText.UnhealBuffDesc_0);
    }

    public override string PlayerDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.UnhealBuffDesc), DescRate * 100f + "%", this.ExplosionStack, this.MaxHpDesc);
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
        // For example, 28 stacks plus a merge of 3 gives 31, which is at least 30, so the
        // explosion fires unless IsWaitOver is set.
        if (this.CurrentRound >= this.ExplosionStack && !this.IsWaitOver)
        {
            this.ExplosionBuffSelf();
        }
    }

    override protected void PlayerBegin()
    {
        Assets.Script.Main.GameManager.Instance.PlayerInfo.HealRate -= this.DescRate;
    }

    override protected bool PlayerCheckActive()
    {
        return true;
    }

    override protected void PlayerOver()
    {
        Assets.Script.Main.GameManager.Instance.PlayerInfo.HealRate += this.DescRate;
    }

    public override bool AddSame(BuffBase same)
    {
        // This adds the incoming buff's CurrentRound, not its ActiveRound.
        this.CurrentRound += same.CurrentRound;
        return false;
    }

    override protected bool ExplosionBuff()
    {
        BaseWoundEffect wound = Instantiate(this.ExlposionWound).GetComponent<BaseWoundEffect>();
        wound.Init(this.Target, this.Target);
        wound.Effect();
        wound.DestorySelf();
        // With HpMax 2, MaxHpDesc becomes 0, so this and every later explosion remove nothing.
        if (Assets.Script.Main.GameManager.Instance.PlayerInfo.HpMax <= this.MaxHpDesc)
        {
            this.MaxHpDesc = 0;
        }
        // Current HP drops only when it is above the cut. HP 10 of 20 becomes 8 of 18, while HP 2
        // of 20 keeps its 2 and the maximum still falls to 18.
        if (Assets.Script.Main.GameManager.Instance.PlayerInfo.CurrentHp > this.MaxHpDesc)
        {
            Assets.Script.Main.GameManager.Instance.PlayerInfo.SetHpCurrent(Assets.Script.Main.GameManager.Instance.PlayerInfo.CurrentHp - this.MaxHpDesc);
        }
        Assets.Script.Main.GameManager.Instance.PlayerInfo.HpMax -= this.MaxHpDesc;
        return true;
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
