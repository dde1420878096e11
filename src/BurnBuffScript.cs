/*
 * Burn damage over time: the tag given to Init becomes the burn damage, and GetTag returns that
 * value. Each player or enemy activation deals that damage as an indirect wound. The player is
 * reached through GameManager's PlayerInfo and an enemy through its EnemyBaseBlock. An explosion
 * plays a wound effect on the target and deals ten times the damage. Merging another burn keeps
 * the stronger one's damage and rounds.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

public class BurnBuffScript : BuffBase
{
    private int damage;

    public int Damage => damage;

    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        this.damage = tag;
        base.Init(tag, blocklist, target, round);
    }

    public override int GetTag()
    {
        return damage;
    }

    /// <summary>
    /// The target's type picks the branch, and the result is true either way. With damage 3, a
    /// player or enemy takes 30 indirect wound. A target of any other type gets no effect and no
    /// damage.
    /// </summary>
    override protected bool ExplosionBuff()
    {
        if (Target.MainType == BlockType.Player)
        {
            BaseWoundEffect wound = Instantiate(this.ExlposionWound).GetComponent<BaseWoundEffect>();
            wound.Init(Target, Target);
            wound.Effect();
            wound.DestorySelf();
            Assets.Script.Main.GameManager.Instance.PlayerInfo.IndirectWound(damage * 10);
        }
        else if (Target.MainType == BlockType.Enemy)
        {
            EnemyBaseBlock block = Target as EnemyBaseBlock;
            BaseWoundEffect wound = Instantiate(this.ExlposionWound).GetComponent<BaseWoundEffect>();
            wound.Init(this.Target, this.Target);
            wound.Effect();
            wound.DestorySelf();
            block.IndirectWound(damage * 10);
        }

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

    override protected void PlayerBegin()
    {

    }

    override protected void EnemyBegin()
    {

    }

    override protected void OtherBegin()
    {

    }

    /// <summary>
    /// Player and enemy targets always pass the check. Other targets never do, which keeps
    /// OtherActive empty and unused.
    /// </summary>
    override protected bool PlayerCheckActive()
    {
        return true;
    }

    override protected bool EnemyCheckActive()
    {
        return true;
    }

    override protected bool OtherCheckActive()
    {
        return false;
    }

    /// <summary>
    /// This wounds PlayerInfo directly rather than going through Target.
    /// </summary>
    override protected void PlayerActive()
    {
        Assets.Script.Main.GameManager.Instance.PlayerInfo.IndirectWound(damage);
    }

    override protected void EnemyActive()
    {
        EnemyBaseBlock block = this.Target as EnemyBaseBlock;
        block.IndirectWound(this.Damage);
    }

    override protected void OtherActive()
    {

    }

    /// <summary>
    /// The player takes one tick of burn damage whatever ActiveSource is.
    /// </summary>
    public override void LinkActive(BaseBlock ActiveSource)
    {
        Assets.Script.Main.GameManager.Instance.PlayerInfo.IndirectWound(damage);
    }

    /// <summary>
    /// With current damage 3, an incoming burn of 5 sets damage to 5 and resets both round counters
    /// to the newcomer's ActiveRound. An incoming 2 changes nothing. Equal damage still refreshes
    /// the rounds. The method returns false in every case.
    /// </summary>
    public override bool AddSame(BuffBase same)
    {
        if (same is BurnBuffScript)
        {
            BurnBuffScript newBurn = same as BurnBuffScript;
            if (newBurn.Damage >= damage)
            {
                damage = newBurn.Damage;
                this.CurrentRound = this.ActiveRound = newBurn.ActiveRound;
            }

        }
        return false;
    }

    override protected void PlayerOver()
    {

    }

    override protected void EnemyOver()
    {

    }

    override protected void OtherOver()
    {

    }

    public override string PlayerDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.BurnBuffDesc), this.Damage);
    }

    public override string EnemyDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.BurnBuffDesc), this.Damage);
    }

    /// <summary>
    /// Other targets use their own text key but get the same damage value.
    /// </summary>
    public override string OtherDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.BurnBuffDesc_O), this.Damage);
    }


}
