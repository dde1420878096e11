/*
 * Plays a large slash on the target block and, when the hit lands, knocks the target two more
 * steps along the attack line by swapping it with the block found there. Init turns the effect
 * toward the target and hides the slash; Run moves it onto the target and shows it. The hitdown
 * coroutine waits PrepareTime before applying the wound, then searches BlockList, which the caller
 * must fill, for the block to swap with.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigFireSlashEffectManager : BaseEffect
{
    [SerializeField]
    private GameObject slash;
    [SerializeField]
    private AudioClip slashClip;
    [SerializeField]
    private AudioClip hitClip;
    [SerializeField]
    private AudioClip hitdownClip;

    public List<BaseBlock> BlockList
    {
        get; set;
    }

    public override void Init( BaseBlock origin, BaseBlock target, List<BaseBlock> blocks )
    {
        base.Init( origin, target, blocks );

        // 회전
        Vector3 vTargetAngle = target.transform.position - Origin.transform.position;
        // Rotates about the z axis by the signed angle AngleSigned returns between the effect's
        // right axis and the origin-to-target vector, so the slash lies along the attack
        // direction.
        transform.Rotate( new Vector3( 0, 0, 1 ), AngleSigned( transform.right, vTargetAngle, new Vector3( 0f, 0f, 1f ) ) );
        slash.SetActive( false );
    }

    public override void Run( bool AcceptEffect, WoundResultType resultType )
    {
        transform.position = Target.transform.position;
        meleeCast();
        slash.SetActive( true );

        if ( AcceptEffect )
        {
            AudioHelper.PlayOneShot( Audio, slashClip, 1 );
            StartCoroutine( hitdown() );
        }
    }

    private IEnumerator hitdown()
    {
        // Runs only when AcceptEffect is true; the wound is applied after PrepareTime and the
        // knockback starts 0.02 s later.
        yield return new WaitForSeconds( PrepareTime );
        RunWound();

        AudioHelper.PlayOneShot( Audio, hitClip, 1 );

        // 타켓 이동
        yield return new WaitForSeconds( 0.02f );

        // 4 x 6
        float xdir = (Target.BattlePos.x - Origin.BattlePos.x) * 2;
        // The offset is twice the origin-to-target step, and the landing cell is clamped to x 0 to
        // 5 and y 0 to 7: origin (2,3) and target (2,4) give ydir 2 and cell (2,6), while target
        // (2,7) from (2,6) gives 9, clamped to 7.
        float ydir = (Target.BattlePos.y - Origin.BattlePos.y) * 2;
        float xpos = Mathf.Clamp( Target.BattlePos.x + xdir, 0, 5 );
        float ypos = Mathf.Clamp( Target.BattlePos.y + ydir, 0, 7 );
        Vector2 pos = new Vector2( xpos, ypos );
        // When no block sits on the landing cell, nothing moves and the hit-down sound is skipped.
        BaseBlock block = BlockList.Find( t => t.BattlePos == pos );

        if ( block != null )
        {
            Vector3 oldtargetpos = Target.transform.position;
            // Grid positions are swapped before any tween runs, so the board data is already final
            // while the sprites are still moving.
            block.BattlePos = Target.BattlePos;
            Target.BattlePos = pos;

            Target.ReadyMove();
            LeanTween.move( Target.gameObject, block.transform.position, 0.5f ).setEaseInOutBounce();
            Target.FinishMove();

            Vector3 blockscale = block.transform.localScale;
            // The displaced block shrinks to nothing over 0.2 s, jumps to the target's old world
            // position, then grows back to its saved scale.
            LeanTween.scale( block.gameObject, Vector3.zero, 0.2f ).
                      setOnComplete( () =>
                                         {
                                             block.transform.position = oldtargetpos;
                                             LeanTween.scale( block.gameObject, blockscale, 0.2f );
                                         } );

            yield return new WaitForSeconds( 0.3f );

            AudioHelper.PlayOneShot( Audio, hitdownClip, 1 );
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
