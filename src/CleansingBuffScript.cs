/*
 * Implements the cleansing buff, which removes one debuff from its target each time it activates.
 * Both the player and the enemy versions spawn the cleasingShow effect at the target's position
 * and destroy it after two seconds. For an enemy the debuff comes from the target block's
 * BuffList; for the player it comes from PlayerInfo.Buffs, whose entries wrap a Buff. The begin
 * and over hooks are empty.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;

/// <summary>
/// 净化
/// </summary>
public class CleansingBuffScript : Assets.Script.Buff.BuffBase
{
    [SerializeField]
    private GameObject cleasingShow;
    public override int GetTag()
    {
        return 0;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
    }

    protected override void EnemyActive()
    {
        var target = this.Target as EnemyBaseBlock;
        // Find returns only the first debuff, so one activation clears at most one debuff. With
        // none present, only the visual effect plays.
        var targetdebuff = this.Target.BuffList.Find(t => t.Bufftype == BuffType.Debuff);
        GameObject go = Instantiate(cleasingShow);
        go.transform.position = Target.transform.position;
        if (targetdebuff != null)
        {
            // BuffClear runs before the debuff is removed from the list, so the debuff can undo
            // its own effects first.
            targetdebuff.BuffClear();
            Target.BuffList.Remove(targetdebuff);
        }
        // The effect is destroyed after two seconds whether or not a debuff was found.
        Destroy(go, 2);
    }

    protected override void EnemyBegin()
    {
    }

    protected override bool EnemyCheckActive()
    {
       return true;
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
        var target = GameManager.Instance.PlayerInfo.Buffs.Find(t => t.Buff.Bufftype == BuffType.Debuff);
        GameObject go = Instantiate(cleasingShow);
        go.transform.position = Target.transform.position;
        if (target != null)
        {
            target.Buff.BuffClear();
            GameManager.Instance.PlayerInfo.Buffs.Remove(target);
        }
        Destroy(go, 2);
    }

    protected override void PlayerBegin()
    {
    }

    protected override bool PlayerCheckActive()
    {
        return true;
    }

    protected override void PlayerOver()
    {
    }

    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {
        if (same is CleansingBuffScript)
        {
            var sam = same as CleansingBuffScript;
           // A repeat application extends the duration by the new buff's ActiveRound. For example,
           // 2 rounds left plus a new 3-round cleanse gives 5.
           CurrentRound += same.ActiveRound;
        }
        return false;
    }

    public override string PlayerDesc()
    {
        return  Local.GetBuffText(BuffText.CleansingBuffDesc);
    }

    public override string EnemyDesc()
    {
        return Local.GetBuffText(BuffText.CleansingBuffDesc);
    }

    public override string OtherDesc()
    {
         return string.Empty;
    }
}
