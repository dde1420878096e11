/*
 * Fires a frost beam from the origin block along its row or column to the farthest block on the
 * target's side. Init puts the effect on the origin and aims it at the target. Run asks
 * SetBeamTargePos for the blocks in that line and the beam's end block, and returns without any
 * visuals when the target shares neither row nor column with the origin. Otherwise the cast
 * coroutine shows a charge for PrepareTime, extends a LineRenderer from origin to the end block,
 * holds, then thins and removes it.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FrostBeamEffectScript : BaseEffect
{
    [SerializeField]
    private GameObject Charge;
    [SerializeField]
    private GameObject StartPoint;
    [SerializeField]
    private GameObject ImpactPoint;
    [SerializeField]
    private LineRenderer Line;
    [SerializeField]
    private AudioClip chargeClip;

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );
        transform.position = Origin.transform.position;

        transform.Aim( Target.gameObject );
    }

    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        BaseBlock beamTarget;
        List<BaseBlock> list = SetBeamTargePos( out beamTarget );

        if ( (beamTarget == null) || (list == null) || (list.Count == 0) )
        {
            return;
        }

        StartCoroutine( cast( list, beamTarget ) );
    }

    private IEnumerator cast( List<BaseBlock> list, BaseBlock beamTarget )
    {
        // 차징
        Charge.SetActive( true );
        AudioHelper.PlayOneShot( Audio, chargeClip, 1 );
        yield return new WaitForSeconds( PrepareTime );
        // The charge stays visible half a second into the firing phase before it is destroyed.
        Destroy( Charge, 0.5f );

        // 발사
        StartPoint.SetActive( true );
        ImpactPoint.SetActive( true );
        Line.transform.parent.gameObject.SetActive( true );
        // Point 0 stays fixed at the origin; point 1 is moved by the tween below.
        Line.positionCount = 2;
        Line.SetPosition( 0, Origin.transform.position );

        // The impact point travels to the end block in a tenth of EffectTime, dragging the line's
        // end with it; the texture offset scrolls 6 units per second and, being set on
        // sharedMaterial, changes every renderer that uses that material.
        LeanTween.value( ImpactPoint, Origin.transform.position, beamTarget.transform.position, EffectTime / 10 ).setOnUpdate(
            ( Vector3 pos ) =>
                {
                    ImpactPoint.transform.position = pos;
                    Line.SetPosition( 1, pos );
                    Line.sharedMaterial.mainTextureOffset -= Vector2.right * Time.deltaTime * 6f;
                } );

        // The beam holds until 90% of EffectTime has passed since firing, so travel takes the
        // first 10% and the hold the rest.
        yield return new WaitForSeconds( EffectTime * 0.9f );

        // 퇴각
        LeanTween.value( gameObject, 2.5f, 0.1f, AfterTime ).setOnUpdate( ( float val ) =>
                                                                             {
                                                                                 // Both ends share one width, shrinking from 2.5 to
                                                                                 // 0.1 over AfterTime before the line object is
                                                                                 // destroyed.
                                                                                 Line.endWidth = val;
                                                                                 Line.startWidth = val;
                                                                             } ).setOnComplete( () => Destroy( Line.gameObject ) );
        AudioHelper.Stop( Audio, AfterTime );

        // The start and impact points are removed as soon as the fade-out begins, not when it
        // ends.
        Destroy( StartPoint.gameObject );
        Destroy( ImpactPoint.gameObject );
    }

    /// <summary>
    /// Returns every block on the target's side of the origin in their shared row or column and
    /// sets beamTarget to the farthest one; for a diagonal target it returns an empty list and
    /// leaves beamTarget null.
    /// </summary>
    private List<BaseBlock> SetBeamTargePos( out BaseBlock beamTarget )
    {
        List<BaseBlock> list = new List<BaseBlock>();
        beamTarget = null;

        // 동서 방향
        if ( Target.BattlePosY == Origin.BattlePosY )
        {
            if ( Target.BattlePosX < Origin.BattlePosX )
            {
                // Example: origin at x 3 and target at x 1 in one row collect all blocks at x 0 to
                // 2 in that row, and the lowest x becomes the end, so the beam passes the target
                // to reach the row's edge.
                list = Blocks.FindAll( t => t.BattlePosY == Origin.BattlePosY && t.BattlePosX < Origin.BattlePosX );
                beamTarget = list.OrderBy( t => t.BattlePosX ).First();
            }
            else
            {
                list = Blocks.FindAll( t => t.BattlePosY == Origin.BattlePosY && t.BattlePosX > Origin.BattlePosX );
                beamTarget = list.OrderByDescending( t => t.BattlePosX ).First();
            }
        }
        // 남북 방향
        else if ( Target.BattlePosX == Origin.BattlePosX )
        {
            if ( Target.BattlePosY < Origin.BattlePosY )
            {
                // The column case mirrors the row case on y: lowest y when the target lies below
                // the origin's y, highest otherwise.
                list = Blocks.FindAll( t => t.BattlePosX == Origin.BattlePosX && t.BattlePosY < Origin.BattlePosY );
                beamTarget = list.OrderBy( t => t.BattlePosY ).First();
            }
            else
            {
                list = Blocks.FindAll( t => t.BattlePosX == Origin.BattlePosX && t.BattlePosY > Origin.BattlePosY );
                beamTarget = list.OrderByDescending( t => t.BattlePosY ).First();
            }
        }
        return list;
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
