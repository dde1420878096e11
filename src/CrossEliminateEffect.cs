/*
 * Plays a cross-shaped area attack centred on the origin block. Run adds two seconds of
 * preparation for the first item, then Cast grows a spinning sword at the origin, raises
 * OnFirstShow and waits out the preparation. After that it shrinks and destroys the sword and
 * starts showBeam. showBeam shakes the camera, fires a beam toward each board edge that lies
 * beyond the origin, and calls BlockExplosion on the row and column bands around it. The beams and
 * shake are cleared after EffectTime. The four directional coroutines instead hit blocks one at a
 * time, moving outward from the origin, 0.05 seconds apart.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.WoundEffect;
using EZCameraShake;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CrossEliminateEffect : BaseEffect
{
    [SerializeField]
    private GameObject CrossSword;

    [SerializeField]
    private GameObject BeamPrefab;

    [SerializeField]
    private GameObject BeamWoundPrefab;

    [SerializeField]
    private AudioClip chargeClip;

    /// <summary>
    /// Spin speed in degrees per second. rotateCrossSword raises it by 100 each step until it
    /// reaches 2000. Because it is a field, it keeps its value after a run.
    /// </summary>
    private float rotatespeed = 100;

    /// <summary>
    /// 第一个道具
    /// </summary>
    public bool IsFirst { get; set; }
    public delegate void FirstShowDelegate();
    /// <summary>
    /// Raised from Cast only when IsFirst is set, right after the sword has grown in.
    /// </summary>
    public event FirstShowDelegate OnFirstShow;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        CrossSword.transform.position = origin.BackComponent.transform.position;
        CrossSword.transform.localScale = Vector3.zero;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        if (IsFirst)
        {
            // The extra two seconds stays on PrepareTime, so each Run on a first item lengthens
            // the wait again.
            PrepareTime += 2;
        }
        StartCoroutine(Cast(AcceptEffect, resultType));
    }

    //施法
    IEnumerator Cast(bool AcceptEffect, WoundResultType resultType)
    {
        LeanTween.scale(CrossSword, new Vector3(0.5f, 0.5f, 0.5f), 0.1f);
        // Waits for the 0.1-second grow tween to finish before the spin starts.
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(rotateCrossSword());

        if (IsFirst && OnFirstShow != null)
        {
            OnFirstShow();
        }

        // The beams start PrepareTime minus 0.1 seconds after Cast begins. For example,
        // PrepareTime 1 gives 0.1 + 0.8 = 0.9 seconds, because showBeam is started right after the
        // shrink tween begins, not after it ends.
        yield return new WaitForSeconds(PrepareTime - 0.2f);
        LeanTween.scale(CrossSword, new Vector3(0f, 0f, 0f), 0.1f);
        // The 0.2-second delay lets the 0.1-second shrink play out. After destruction, Unity's
        // null comparison ends the spin loop.
        Destroy(CrossSword.gameObject, 0.2f);

        StartCoroutine(showBeam());
    }

    private IEnumerator rotateCrossSword()
    {
        // The charge sound loops until showBeam stops it.
        AudioHelper.PlayLoop(Audio, chargeClip, 1, 0.5f);
        while (CrossSword != null)
        {
            if (rotatespeed < 2000)
            {
                // Starting from 100, the speed reaches 600 after five steps and stops rising at
                // 2000.
                rotatespeed += 100;
            }

            CrossSword.transform.Rotate(0, 0, rotatespeed * Time.deltaTime, Space.Self);
            yield return new WaitForSeconds(0.02f);
        }
    }

    IEnumerator showBeam()
    {
        AudioHelper.Stop(Audio);
        FireBeamEffectManager leftbeam = null;
        FireBeamEffectManager rightbeam = null;
        FireBeamEffectManager topbeam = null;
        FireBeamEffectManager bottombeam = null;

        var camerashake = CameraShaker.Instance.StartShake(1, 14, 0.1f, new Vector3(1, 1, 1), Vector3.one);
        // Each beam runs from the origin to a fixed board edge and is created only when the origin
        // is not at that edge. For example, an origin at BattlePos.x 4 gets no right beam.
        if (Origin.BattlePos.x > 1)
        {
            var leftpos = new Vector2(Global.BattleBlockStartPos.x, Origin.transform.position.y);
            var leftbeamGo = GameObject.Instantiate(BeamPrefab);
             leftbeam = leftbeamGo.GetComponent<FireBeamEffectManager>();
            leftbeam.Init(Origin.transform.position, leftpos);
        }

        if (Origin.BattlePos.x < 4)
        {
            // The right beam ends five BattleBlockSplit widths past BattleBlockStartPos.x.
            var rightpos = new Vector2(Global.BattleBlockStartPos.x + Global.BattleBlockSplit * 5, Origin.transform.position.y);
            var rightbeamgo = GameObject.Instantiate(BeamPrefab);
            rightbeam = rightbeamgo.GetComponent<FireBeamEffectManager>();
            rightbeam.Init(Origin.transform.position, rightpos);
        }
        if (Origin.BattlePos.y < 6)
        {
            // The top beam ends seven BattleBlockSplit heights above BattleBlockStartPos.y.
            var toppos = new Vector2(Origin.transform.position.x, Global.BattleBlockStartPos.y + Global.BattleBlockSplit * 7);
            var topbeamgo = GameObject.Instantiate(BeamPrefab);
            topbeam = topbeamgo.GetComponent<FireBeamEffectManager>();
            topbeam.Init(Origin.transform.position, toppos);
        }
        if (Origin.BattlePos.y > 1)
        {
            var btmpos = new Vector2(Origin.transform.position.x, Global.BattleBlockStartPos.y);
            var bottombeamgo = GameObject.Instantiate(BeamPrefab);
            bottombeam = bottombeamgo.GetComponent<FireBeamEffectManager>();
            bottombeam.Init(Origin.transform.position, btmpos);
        }


        // Blocks are hit at the moment the beams appear, not after EffectTime.
        BlockExplosion();

        yield return new WaitForSeconds(EffectTime);
        camerashake.StartFadeOut(0.1f);
        camerashake = null;
        // A null beam means that direction was skipped, so only the beams that were created get
        // destroyed.
        if (leftbeam != null)
        {
            leftbeam.DestorySelf();
        }

        if (rightbeam != null)
        {
            rightbeam.DestorySelf();
        }
        if (topbeam != null)
        {
            topbeam.DestorySelf();
        }
        if (bottombeam != null)
        {
            bottombeam.DestorySelf();
        }
    }

    private void BlockExplosion()
    {
        // Selects every block whose row or column is within one of the origin's, including the
        // origin itself. For example, with the origin at (3,4), (1,5) and (3,1) are included but
        // (1,1) is not.
        var list = Blocks.Where(t => Mathf.Abs(t.BattlePos.y - Origin.BattlePos.y) <= 1 || Mathf.Abs(t.BattlePos.x - Origin.BattlePos.x) <= 1);

        var time = 0f;
        foreach (var block in list)
        {
            // Enemy blocks get no wound effect at all.
            if (block.MainType == BlockType.Enemy)
                continue;
            // Each hidden block gets a random delay between 0 and 0.25 seconds, so the explosion
            // looks staggered.
            var delayTime = UnityEngine.Random.Range(0f, 0.25f);
            var wound = GameObject.Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
            wound.Init(Origin, block);
            wound.Effect();
            wound.DestorySelf();
            // Player blocks are not hidden; they get the impact barrage instead.
            if (BlockType.Player == block.MainType)
            {
               
                StartCoroutine(playerWound(block));

            }
            else
            {
                block.Hide(delay: delayTime, destory: true, animationtime: 0.25f);
            }
            if (delayTime > time)
            {
                time = delayTime;
            }
        }

    }

    IEnumerator playerWound(BaseBlock player)
    {
        var playeroldpos = (Vector2)player.transform.position;
        // Shows 35 impacts, 0.05 seconds apart, for about 1.75 seconds. Each impact is destroyed
        // after its wait, so only one is alive at a time.
        for (int i = 0; i < 35; i++)
        {
            var impact = GameObject.Instantiate(BeamWoundPrefab).GetComponent<ImpactWoundEffectManager>(); ;
            impact.Init(Origin, player);

            // The offsets of up to 0.5 on each axis are applied to the player's current position,
            // so the impacts follow the player if it moves.
            var xpos = UnityEngine.Random.Range(-0.5f, 0.5f);
            var ypos = UnityEngine.Random.Range(-0.5f, 0.5f);
            impact.transform.position = player.transform.position + new Vector3(xpos, ypos);
            impact.transform.localScale = new Vector3(1.5f, 1.5f);
            yield return new WaitForSeconds(0.05f);
            impact.DestorySelf();
        }
    }
    IEnumerator LeftExplosion()
    {
        // Takes blocks in the three rows around the origin that lie to its left, nearest first.
        // Player blocks still get the wound effect here but are not hidden.
        var list = Blocks.Where(t => (t.BattlePos.y == Origin.BattlePos.y) || (t.BattlePos.y == Origin.BattlePos.y + 1) || (t.BattlePos.y == Origin.BattlePos.y - 1)).Where(t => t.BattlePos.x < Origin.BattlePos.x).OrderByDescending(t => t.BattlePos.x);
        foreach (var block in list)
        {
            if (block.MainType == BlockType.Enemy)
                continue;
            var wound = GameObject.Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
            wound.Init(Origin, block);
            wound.Effect();
            wound.DestorySelf();
            if (BlockType.Player != block.MainType)
            {
                block.Hide(delay: 0.05f, destory: true, animationtime: 0.25f);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator rightExplosion()
    {
        var list = Blocks.Where(t => (t.BattlePos.y == Origin.BattlePos.y) || (t.BattlePos.y == Origin.BattlePos.y + 1) || (t.BattlePos.y == Origin.BattlePos.y - 1)).Where(t => t.BattlePos.x > Origin.BattlePos.x).OrderBy(t => t.BattlePos.x);
        foreach (var block in list)
        {
            // Unlike the left sweep, this one skips Player blocks entirely.
            if (block.MainType == BlockType.Enemy || BlockType.Player == block.MainType)
                continue;
            var wound = GameObject.Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
            wound.Init(Origin, block);
            wound.Effect();
            wound.DestorySelf();
            block.Hide(delay: 0.05f, destory: true, animationtime: 0.25f);
            yield return new WaitForSeconds(0.05f);
        }
    }
    IEnumerator topExplosion()
    {
        // Takes blocks in the three columns around the origin that lie above it, ordered by
        // increasing y.
        var list = Blocks.Where(t => (t.BattlePos.x == Origin.BattlePos.x) || (t.BattlePos.x == Origin.BattlePos.x + 1) || (t.BattlePos.x == Origin.BattlePos.x - 1)).Where(t => t.BattlePos.y > Origin.BattlePos.y).OrderBy(t => t.BattlePos.y);
        foreach (var block in list)
        {
            if (block.MainType == BlockType.Enemy || BlockType.Player == block.MainType)
                continue;
            var wound = GameObject.Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
            wound.Init(Origin, block);
            wound.Effect();
            wound.DestorySelf();
            block.Hide(delay: 0.05f, destory: true, animationtime: 0.25f);
            yield return new WaitForSeconds(0.05f);
        }
    }
    IEnumerator btmExplosion()
    {
        // Takes blocks in the three columns around the origin that lie below it, nearest first.
        var list = Blocks.Where(t => (t.BattlePos.x == Origin.BattlePos.x) || (t.BattlePos.x == Origin.BattlePos.x + 1) || (t.BattlePos.x == Origin.BattlePos.x - 1)).Where(t => t.BattlePos.y < Origin.BattlePos.y).OrderByDescending(t => t.BattlePos.y);
        foreach (var block in list)
        {
            if (block.MainType == BlockType.Enemy || BlockType.Player == block.MainType)
                continue;
            var wound = GameObject.Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
            wound.Init(Origin, block);
            wound.Effect();
            wound.DestorySelf();
            block.Hide(delay: 0.05f, destory: true, animationtime: 0.25f);
            yield return new WaitForSeconds(0.05f);
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
