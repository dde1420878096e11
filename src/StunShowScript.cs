/*
 * Shows a stun marker 0.8 units above the target. For an enemy target, the marker is destroyed
 * when that enemy dies. DestorySelf unsubscribes from OnDead before scheduling destruction after
 * EffectTime, so a later death no longer calls this object.
 */
using Assets.Script.Block.Base;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

public class StunShowScript : BaseWoundEffect
{
    private EnemyBaseBlock enemy;

    public override void Effect()
    {
        transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + 0.8f);
        if (Target is EnemyBaseBlock)
        {
            enemy = Target as EnemyBaseBlock;
            enemy.OnDead += Enemy_OnDead;
        }
    }

    private void Enemy_OnDead(EnemyBaseBlock sender)
    {
        // Any exception from the destroy call is swallowed.
        try
        {
            Destroy(gameObject);
        }
        catch
        {
        }
    }

    public override void DestorySelf()
    {
        if (enemy != null)
        {
            enemy.OnDead -= Enemy_OnDead;
        }
        Destroy(gameObject, EffectTime);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
