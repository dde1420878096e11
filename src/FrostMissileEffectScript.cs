/*
 * Fires a frost missile: a charge shows at the origin for PrepareTime, then the whole effect flies
 * to the target and bursts into an impact particle. The effect only plays particles and sound; Run
 * starts cast and applies no wound itself.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrostMissileEffectScript : BaseEffect
{
    public GameObject charge;
    public GameObject impactParticle;
    public GameObject projectileParticle;
    public GameObject muzzleParticle;

    [SerializeField]
    private AudioClip chargeClip;

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );
        transform.position = Origin.transform.position;

        // The effect starts on the origin and is aimed at the target, so the projectile and muzzle
        // face the direction of travel.
        transform.Aim( Target.gameObject );
    }

    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        StartCoroutine( cast() );
    }

    private IEnumerator cast()
    {
        // 차징
        charge.SetActive( true );
        this.PlayClipOneShot( chargeClip );
        yield return new WaitForSeconds( PrepareTime );

        // 발사
        charge.SetActive( false );
        projectileParticle.SetActive( true );
        muzzleParticle.SetActive( true );
        // The muzzle flash and projectile start together; the muzzle is destroyed after 1.5 s.
        Destroy( muzzleParticle, 1.5f );

        // The effect object itself moves, carrying the projectile, over a fixed 0.5 s with
        // ease-in-quart; on arrival the projectile is destroyed and the impact particle removed
        // after 2 s.
        LeanTween.move( gameObject, Target.transform.position, 0.5f ).setOnComplete( () =>
                                                                                         {
                                                                                             impactParticle.SetActive( true );
                                                                                             Destroy( projectileParticle );
                                                                                             Destroy( impactParticle, 2f );
                                                                                         } ).setEaseInQuart();
    }
}
