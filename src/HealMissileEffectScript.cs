/*
 * Sends a healing missile particle from the origin to the target and, on arrival, plays a heal
 * burst and heals the target if it is an enemy block. Init stops all three particle systems, so
 * none plays until Run or the arrival step starts it.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealMissileEffectScript : BaseEffect
{
    public ParticleSystem muzzlePs;
    public ParticleSystem missilePs;
    public ParticleSystem healPs;
    /// <summary>
    /// Missile speed in world units per second.
    /// </summary>
    private float speed = 50;

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );
        transform.position = origin.transform.position;

        transform.Aim( target.gameObject );
        muzzlePs.Stop();
        missilePs.Stop();
        healPs.Stop();
    }

    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        muzzlePs.Play();
        missilePs.Play();
        StartCoroutine( move() );
    }

    private IEnumerator move()
    {
        // Distance is measured on x and y only; the loop ends once the missile is within 0.1 of
        // the target, and each step waits at least 0.01 s.
        while ( Vector2.Distance( missilePs.transform.position, Target.transform.position ) > 0.1f )
        {
            // Move our position a step closer to the target.
            float step = speed * Time.deltaTime;
            // move sprite towards the target location
            missilePs.transform.position = Vector3.MoveTowards( missilePs.transform.position, Target.transform.position, step );

            yield return new WaitForSeconds( 0.01f );
        }

        moveOver();
    }

    private void moveOver()
    {
        missilePs.Stop();
        healPs.transform.position = Target.transform.position;
        healPs.Play();

        if ( Target.MainType == BlockType.Enemy )
        {
            EnemyBaseBlock block = Target as EnemyBaseBlock;
            // Heals a quarter of current HP, truncated: HpCurrent 10 gives 10 + 2 = 12, and any
            // value under 4 gives nothing.
            block.HpCurrent += (int)(block.HpCurrent * 0.25f);
        }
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
