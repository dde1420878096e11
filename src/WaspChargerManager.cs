/*
 * Defines the wasp charger enemy, which stays at range and charges a bomb. Normally it attacks
 * from up to three tiles, backs off when it is adjacent, and closes in when it is too far away.
 * Once armed, either through SetBomb or by taking a direct wound, it counts its actions and backs
 * away until the count passes 1. It then attacks with an explosion centred on a stored grid
 * position, and the explosion's damage falls off with distance. Arming also starts a looping red
 * colour tween on its sprite.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
public class WaspChargerManager : EnemyBaseBlock

{
   
    [SerializeField] private BaseEffect explosionEffect;
    /// <summary>
    /// Picks the direction for PathSelect: 1 moves toward the target using the given directions,
    /// and 0 moves away by negating them.
    /// </summary>
    private int movetype;
    private bool waitingBoom;
    /// <summary>
    /// Counts actions taken while armed. SetBomb resets it to 1, but DirectWound leaves it
    /// unchanged.
    /// </summary>
    private int boomCount;
    /// <summary>
    /// The explosion centre as a battle-grid position, used for the damage distance checks.
    /// </summary>
    private Vector2 boomTargetBattlePos=Vector2.zero;
    /// <summary>
    /// The explosion position in world space, handed to the effect for placement.
    /// </summary>
    private Vector2 boomTargetPos=Vector2.zero;
    protected override void OnInit()
    {
        // Random.Range with integers excludes the upper bound, so the damage is 4 to 6 and the HP
        // 15 to 19.
        DamageOrigin = Random.Range(4, 7);
        HpOrigin = Random.Range(15, 20);
        ShieldOrigin = 0;
        ActionPoint = 3;
        AttackRange = 3;
        base.OnInit();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_WaspChargerDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_WaspCharger);
    }
    /// <summary>
    /// 攻击时，进行计数
    /// </summary>
    protected override System.Collections.IEnumerator Action(int index)
    {
        // The count is increased when the coroutine is created, before base.Action runs, because
        // this method has no yield of its own.
        if (waitingBoom)
        {
            boomCount ++;
        }
        return base.Action(index);
    }

    /// <summary>
    /// 如果没有在等待爆炸，那么就是做正常的判断。
    /// </summary>
    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if (!waitingBoom)
        {
            // When the wasp is adjacent on both axes it does not attack; it sets movetype 0 and
            // backs off.
            if (xrange <= 1 && yrange <= 1)
            {
                movetype = 0;
                return false;
            }
            // Within range, an attack needs at least 2 AP. With less, the wasp retreats instead.
            if (xrange <= AttackRange && yrange <= AttackRange)
            {
                if (CurrentAP >= 2)
                {
                    return true;
                }
                else
                {
                    movetype = 0;
                    return false;
                }
            }
            // When the target is beyond range on either axis, the wasp moves toward it.
            movetype = 1;
            return false;
        }
        else
        {
            // While armed, it only attacks once boomCount reaches 2. For example, after SetBomb
            // the count is 1, so the wasp retreats until one more action raises it to 2.
            if(boomCount<=1)
            {
                movetype = 0;
                return false;
            }
            else
                return true;
        }
    }

    protected override EnemyAttackType CheckAttackType(float xrange, float yrange, int xdir, int ydir)
    {
        return base.CheckAttackType(xrange, yrange, xdir, ydir);
    }

    protected override System.Collections.IEnumerator PathSelect(float xrange, float yrange, int xdir, int ydir)
    {
        if (movetype == 1)
        {
            yield return StartCoroutine(base.PathSelect(xrange, yrange, xdir, ydir));
        }
        else
        {
            // When movetype is 0, both directions are negated, which sends the base pathing away
            // from the target.
            yield return StartCoroutine(base.PathSelect(xrange, yrange, -xdir, -ydir));
        }
    }
    /// <summary>
    /// 额外的搞个爆炸特效，这个特效在角色的位置
    /// </summary>
    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (!waitingBoom)
        {
            // When not armed, the normal attack calculation is used, based on the current AP.
            return base.CalcEnemyAttack(currentAP);
        }
        else
        {
            BlockActiveModel[] bam = new BlockActiveModel[1];
            var temp = new BlockActiveModel();
            int damage = 0;
            // Damage is based on DamageOrigin rather than the current damage. With DamageOrigin 5,
            // a target within 1 tile of the centre takes 20, within 3 tiles takes 10, and further
            // away takes 0.
            if (BlockHelper.IsNearbyWithCenter(Target.BattlePos, boomTargetBattlePos, 1))
            {
                damage =DamageOrigin*4;
            }
            else if (BlockHelper.IsNearbyWithCenter(Target.BattlePos, boomTargetBattlePos, 3))
            {
                damage = DamageOrigin * 2;
            }
            else
            {
                damage = 0;
            }
            // The effect is created even when the damage is 0, so the explosion is always shown.
            var bmm = Instantiate(explosionEffect).GetComponent<WaspExplosionEffectManager>();
            bmm.Init(this,Target, Blocks);
            bmm.SetTargetPos(boomTargetPos);
            temp.Damage =damage;
            temp.Effect = bmm;
            bam[0] = temp;
            return bam;
        }
    }

    /// <summary>
    /// Arms the bomb at the given grid and world positions and sets the action count to 1.
    /// </summary>
    public void SetBomb(Vector2 boomtargetBattlePos, Vector2 boomtargetPos)
    {
        waitingBoom = true;
        boomTargetBattlePos = boomtargetBattlePos;
        boomTargetPos = boomtargetPos;
        boomCount = 1;
        shank();
    }

    public override DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, 
        WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
    {
        // Any direct wound arms the bomb at the target's current position before the wound is
        // processed by the base class.
        waitingBoom = true;
        boomTargetBattlePos = Target.BattlePos;
        boomTargetPos = Target.transform.position;
        shank();
        return base.DirectWound(origin, AcceptEffect, resultType, dmg, shieldDmg, healthDmg);
    }
    /// <summary>
    /// 颜色变化的效果
    /// </summary>
    void shank()
    {
        // The ping-pong loop keeps running after it is started; nothing shown here stops it.
        LeanTween.color(ShowObjectSprite.gameObject, Color.red, 0.5f).setLoopPingPong();
    }
}
