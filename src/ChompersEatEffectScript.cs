/*
 * Plays an enemy block eating another block and, depending on the eaten block's MainType, raises
 * the eater's health, shield or damage. Init centres the effect on the eater and turns it toward
 * the target. Run fades in two mouth halves, swings them open over PrepareTime, holds, then snaps
 * them shut at the end of EffectTime and calls SetEatResult. SetEatResult changes the eater's
 * stats and plays the matching heal, shield or weapon display on it, so stats change only after
 * the closing swing ends, not when Run is called.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;

public class ChompersEatEffectScript : BaseEffect
{
    [SerializeField]
    private SpriteRenderer mouth1;
    [SerializeField]
    private SpriteRenderer mouth2;

    [SerializeField]
    private AudioClip clip;

    [SerializeField]
    private GameObject healShowPrefab;
    [SerializeField]
    private AudioClip healClip;

    [SerializeField]
    private SpriteRenderer shieldShow;
    [SerializeField]
    private AudioClip shieldClip;

    [SerializeField]
    private SpriteRenderer weaponShow;
    [SerializeField]
    private AudioClip weaponClip;

    /// <summary>
    /// Added to both HpMax and HpCurrent when a potion block is eaten: HpMax 10 and HpCurrent 6
    /// become 12 and 8.
    /// </summary>
    private int heal = 2;
    /// <summary>
    /// Added to both ShieldMax and ShieldCurrent when a defence block is eaten.
    /// </summary>
    private int shield = 2;
    private int damage = 1;

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );
        transform.position = Origin.transform.position;

        // The mouths start transparent so the fade-in in Run begins from invisible.
        mouth1.color = new Color( 1, 1, 1, 0 );
        mouth2.color = new Color( 1, 1, 1, 0 );

        // 회전
        Vector3 vTargetAngle = target.transform.position - Origin.transform.position;
        // Rotates about z by the signed angle from the effect's right axis to the eater-to-target
        // vector, so the mouth faces the eaten block.
        transform.Rotate( new Vector3( 0, 0, 1 ), AngleSigned( transform.right, vTargetAngle, new Vector3( 0f, 0f, 1f ) ) );
    }

    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        LeanTween.value( mouth1.gameObject, new Color( 1, 1, 1, 0 ), new Color( 1, 1, 1, 1 ), PrepareTime / 2 ).setOnUpdate(
            ( Color val ) =>
                {
                    mouth1.color = val;
                    mouth2.color = val;
                } );

        AudioHelper.PlayOneShot( Audio, clip, 1 );
        // The value runs 0 to -15 and the mouths use opposite signs, so over PrepareTime mouth1
        // turns to +15 degrees and mouth2 to -15, spreading the halves apart.
        LeanTween.value( 0, -15, PrepareTime ).setOnUpdate( ( float val ) =>
                                                                {
                                                                    mouth1.transform.localRotation = Quaternion.Euler( 0, 0, -val );
                                                                    mouth2.transform.localRotation = Quaternion.Euler( 0, 0, val );
                                                                } ).setOnComplete( () =>
                                                                                       {
                                                                                           // The closing swing from -15 to 15 waits three
                                                                                           // quarters of EffectTime and fills the last quarter,
                                                                                           // so it ends at PrepareTime + EffectTime;
                                                                                           // ease-out-back overshoots slightly before settling
                                                                                           // with mouth1 at -15 and mouth2 at +15.
                                                                                           LeanTween.value( -15, 15, EffectTime / 4 ).setOnUpdate( ( float val ) =>
                                                                                                {
                                                                                                    mouth1.transform.localRotation = Quaternion.Euler( 0, 0, -val );
                                                                                                    mouth2.transform.localRotation = Quaternion.Euler( 0, 0, val );
                                                                                                } ).setEaseOutBack().setDelay( EffectTime * 3 / 4 ).setOnComplete( () =>
                                                                                                     {
                                                                                                         SetEatResult();
                                                                                                     } );
                                                                                       } );

        // The fade-out starts half of AfterTime after the bite and takes the other half: with
        // PrepareTime, EffectTime and AfterTime all 0.4 it runs from 1.0 s to 1.2 s.
        LeanTween.value( mouth1.gameObject, new Color( 1, 1, 1, 1 ), new Color( 1, 1, 1, 0 ), AfterTime / 2 ).setOnUpdate(
            ( Color val ) =>
                {
                    mouth1.color = val;
                    mouth2.color = val;
                } ).setDelay( PrepareTime + EffectTime + AfterTime / 2 );
    }

    private void SetEatResult()
    {
        // Origin is treated as the eater; the as-cast yields null when Origin is not an
        // EnemyBaseBlock.
        EnemyBaseBlock block = Origin as EnemyBaseBlock;
        // MainType is compared with three different values, so at most one of the three branches
        // runs per call.
        if ( Target.MainType == BlockType.Potion )
        {
            block.HpMax += heal;
            block.HpCurrent += heal;

            // The heal display is a fresh instance parented to the eater at its centre and
            // destroyed after 2 s.
            GameObject healShowObj = Instantiate( healShowPrefab );
            healShowObj.transform.SetParent( Origin.transform );
            healShowObj.transform.localPosition = Vector3.zero;
            healShowObj.transform.localScale = Vector3.one;
            Destroy( healShowObj, 2 );

            AudioHelper.PlayOneShot( Audio, healClip, 1 );
        }

        if ( Target.MainType == BlockType.Defense )
        {
            block.ShieldMax += shield;
            block.ShieldCurrent += shield;

            shieldShow.color = new Color( 1, 1, 1, 0 );
            // The shield sprite is moved from this effect onto the eater, so it follows that
            // block, centred at scale 2.
            shieldShow.transform.SetParent( Origin.transform );
            shieldShow.transform.localPosition = Vector3.zero;
            shieldShow.transform.localScale = new Vector3( 2, 2, 1 );
            shieldShow.transform.localRotation = new Quaternion( 0, 0, 0, 0 );
            shieldShow.gameObject.SetActive( true );

            LeanTween.value( shieldShow.gameObject, new Color( 1, 1, 1, 0 ), new Color( 1, 1, 1, 1 ), 0.1f ).setOnUpdate(
                ( Color val ) =>
                    {
                        shieldShow.color = val;
                    } );

            // It grows to 2.5 over 0.1 s while fading in, then plays the shield sound, settles
            // back to 2 over 0.5 s and fades out over 0.5 s, 1.1 s in all, which fits inside the 2
            // s given to Destroy.
            LeanTween.scale( shieldShow.gameObject, new Vector3( 2.5f, 2.5f ), 0.1f ).
                      setOnComplete( () =>
                                     {
                                         AudioHelper.PlayOneShot( Audio, shieldClip, 1 );
                                         LeanTween.scale( shieldShow.gameObject, new Vector3( 2f, 2f ), 0.5f ).setEaseOutExpo().setOnComplete( () =>
                                              {
                                                  LeanTween.value( shieldShow.gameObject, new Color( 1, 1, 1, 1 ), new Color( 1, 1, 1, 0 ), 0.5f ).setOnUpdate(
                                                      ( Color val ) =>
                                                          {
                                                              shieldShow.color = val;
                                                          } );
                                              } );
                                     } );

            Destroy( shieldShow, 2 );
        }

        if ( Target.MainType == BlockType.Attack )
        {
            // Eating an attack block raises Damage by exactly 1.
            block.Damage++;

            weaponShow.color = new Color( 1, 1, 1, 0 );
            // The weapon display follows the same reparent, pop, settle and fade sequence as the
            // shield display, with its own sound.
            weaponShow.transform.SetParent( Origin.transform );
            weaponShow.transform.localPosition = Vector3.zero;
            weaponShow.transform.localScale = new Vector3( 2, 2, 1 );
            weaponShow.transform.localRotation = new Quaternion( 0, 0, 0, 0 );
            weaponShow.gameObject.SetActive( true );

            LeanTween.value( weaponShow.gameObject, new Color( 1, 1, 1, 0 ), new Color( 1, 1, 1, 1 ), 0.1f ).setOnUpdate(
                ( Color val ) =>
                    {
                        weaponShow.color = val;
                    } );

            LeanTween.scale( weaponShow.gameObject, new Vector3( 2.5f, 2.5f ), 0.1f ).
                      setOnComplete( () =>
                                     {
                                         AudioHelper.PlayOneShot( Audio, weaponClip, 1 );
                                         LeanTween.scale( weaponShow.gameObject, new Vector3( 2f, 2f ), 0.5f ).setEaseOutExpo().setOnComplete( () =>
                                              {
                                                  LeanTween.value( weaponShow.gameObject, new Color( 1, 1, 1, 1 ), new Color( 1, 1, 1, 0 ), 0.5f ).setOnUpdate(
                                                      ( Color val ) =>
                                                          {
                                                              weaponShow.color = val;
                                                          } );
                                              } );
                                     } );

            Destroy( weaponShow, 2 );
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
