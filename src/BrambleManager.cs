using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;
/// <summary>
/// 荆棘障碍
/// 
/// </summary>
public class BrambleManager : EnemyBaseBlock
{

    protected override void OnInit()
    {
        DamageOrigin = 0;
        // Integer Random.Range excludes 21: health 5 to 20.
        HpOrigin = Random.Range(5,21);
        ShieldOrigin = 0;
        ActionPoint = 0;
        AttackRange = 1;
        base.OnInit();
    }
    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_BrambleDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Bramble);
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        return false;
    }

    /// <summary>
    /// Thorns: after normal damage, a hit from the player sends 30 percent of the total
    /// damage back to the player, rounded down; 10 damage returns 3, and under 4 returns nothing.
    /// </summary>
    public override DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
    {
        var result = base.DirectWound(origin, AcceptEffect, resultType, dmg,shieldDmg,healthDmg);
        if(origin.MainType == BlockType.Player)
        {
            GameManager.Instance.PlayerInfo.IndirectWound((int)(result.TotalDamage*0.3f));
        }
        return result;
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
