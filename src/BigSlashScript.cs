/*
 * Shows a slash on the target block and applies the wound once the preparation time has passed.
 * Init turns the effect toward the target and hides the slash; Run moves the effect onto the
 * target, calls meleeCast, reveals the slash and plays its sound.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;

public class BigSlashScript : BaseEffect
{
    [SerializeField]
    private GameObject slash;
    [SerializeField]
    private AudioClip effectClip;

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );

        // 회전
        Vector3 vTargetAngle = target.transform.position - Origin.transform.position;
        // Rotation is about the z axis by the signed angle between the effect's right axis and the
        // origin-to-target vector.
        transform.Rotate( new Vector3( 0, 0, 1 ), AngleSigned( transform.right, vTargetAngle, new Vector3( 0f, 0f, 1f ) ) );
        slash.SetActive( false );
    }

    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        transform.position = Target.transform.position;
        meleeCast();
        slash.SetActive( true );

        AudioHelper.PlayOneShot( Audio, effectClip, 1 );

        // The tween from 0 to 1 has an empty update and acts only as a PrepareTime timer; its
        // completion calls RunWound when AcceptEffect is true.
        LeanTween.value( gameObject, 0, 1, PrepareTime ).setOnUpdate( ( float val ) =>
                                                                     {

                                                                     } ).
                  setOnComplete( () =>
                                 {
                                     if ( AcceptEffect )
                                     {
                                         RunWound();
                                     }
                                 } );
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
