/*
 * The caster jumps along a spline to a random nature block away from the target. It poisons nature
 * blocks around its take-off cell and its landing cell and swaps grid positions with the landing
 * block. That block shrinks, moves to the caster's old world position and regrows over the same
 * EffectTime. The landing block is locked to the caster until its shrink finishes.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Block.Base;

public class WaspPoisonJumpEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] AudioClip startClip;
    [SerializeField] AudioClip chargeClip;
    [SerializeField] AudioClip overClip;
    [SerializeField] ParticleSystem startPS;
    [SerializeField] ParticleSystem overPS;

    [SerializeField] BuffBase poisonBuff;

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        var jumpTarget = BlockHelper.GetRandomNatureFarFromTarget(Blocks, Target, 3, false);
        // With no block found the caster jumps to itself, so the spline starts and ends at the
        // same point and both grid writes leave its cell unchanged.
        if(jumpTarget==null)
        {
            jumpTarget = this.Origin;
        }
        jumpTarget.LockFrom=Origin.BlockKey;
        var JumpTargetPos = jumpTarget.transform.position;
        var oldJumpTargetBattlePos = jumpTarget.BattlePos;
        var oldOriginPos = Origin.transform.position;
        var oldOriginBattlePos = Origin.BattlePos;
        var spline = BlockHelper.GetSpline(Origin.transform.position, jumpTarget.transform.position,1.5f, 1.5f);
        LeanTween.moveSpline(Origin.gameObject, spline, EffectTime).setOnStart(() =>
        {
            AudioHelper.PlayOneShot(Audio,startClip,1);
            startPS.transform.position = Origin.transform.position;
            startPS.Play();
            StartCoroutine(playfly());
            // Searched at the start, while the caster's grid position is still the take-off cell.
            var nearblocks = BlockHelper.SearchNearbyNature(Blocks,Origin.BattlePos.x, Origin.BattlePos.y, false, 1);
            foreach(var block in nearblocks)
            {
                var poison = GameObject.Instantiate(poisonBuff);
                poison.Init(2,Blocks,block, 3);
                block.AddBuff(poison);
            }
        }).setOnComplete(() =>
        {
            AudioHelper.PlayOneShot(Audio,overClip,1);
            overPS.Play();
            overPS.transform.position = Origin.transform.position;
             // Neighbours are searched before the landing block's grid position is overwritten, so
             // they are the ones around the landing cell.
             var nearblocks = BlockHelper.SearchNearbyNature(Blocks,jumpTarget.BattlePos.x, jumpTarget.BattlePos.y, false, 1);
             jumpTarget.BattlePos = oldOriginBattlePos;
            foreach(var block in nearblocks)
            {
                var poison = GameObject.Instantiate(poisonBuff);
                poison.Init(2,Blocks,block,3);
                block.AddBuff(poison);
            }
            // The caster takes the landing cell only when the jump completes.
            Origin.BattlePos = oldJumpTargetBattlePos;
        }).setEaseInOutQuart();
        var blockscale = jumpTarget.transform.localScale;
        // Runs alongside the jump: with EffectTime 1 the block shrinks for 0.5 s, moves while
        // invisible, and regrows for 0.5 s, ending with the landing.
        LeanTween.scale(jumpTarget.gameObject,Vector3.zero,EffectTime/2).setOnComplete(()=>
        {
            jumpTarget.transform.position=oldOriginPos;
            jumpTarget.LockFrom = string.Empty;
            LeanTween.scale(jumpTarget.gameObject,blockscale,EffectTime/2);
        });
    }
    IEnumerator playfly()
    {
        yield return new WaitForSeconds(PrepareTime);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
