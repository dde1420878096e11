/*
 * Plays a two-phase enemy skill. The caster is lifted to a fixed point and charges, then stone
 * enemies drop onto up to TargetNum random interior nature blocks, and finally the caster swaps
 * places with a random corner nature block. Init records the caster's world and grid position. Run
 * starts the lift tween, whose completion starts fireStone. fireStone launches one fireSingleStone
 * coroutine per chosen block and then calls castOver after EffectTime. Every block picked this way
 * has LockFrom set to the caster's key.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Block.Base;

public class DragonFrostStoneEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public FrostStoneEffectScript singleStonePrefab;
    /// <summary>
    /// Number of stones to drop; fireStone treats zero as one.
    /// </summary>
    public int TargetNum
    {
        get;
        set;
    }
    /// <summary>
    /// Captured in Init before the lift moves the caster; castOver later sends the corner block to
    /// these two positions.
    /// </summary>
    private Vector3 oldoriginpos;
    private Vector2 oldoriginbattlepos;
    public GameObject charge;
    public EnemyBaseBlock stonePrefab;
    [SerializeField] AudioClip chargeClip;
    public override void Init(BaseBlock origin,BaseBlock target,List<BaseBlock> blocks)
    {
        base.Init(origin,target,blocks);
        oldoriginpos = Origin.transform.position;
        oldoriginbattlepos = Origin.BattlePos;
    }
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        (Origin as EnemyBaseBlock).SetLayer("EventMask");
        // The caster's layer stays "EventMask" until the return tween in castOver completes.
        // PrepareTime is split a quarter to the lift and three quarters to the charge, e.g.
        // PrepareTime 2 gives a 0.5 s lift and a 1.5 s wait in fireStone.
        LeanTween.move(Origin.gameObject, new Vector3(0, 8), PrepareTime * 0.25f).setEaseInOutCubic().setOnComplete(() =>
        {
            charge.transform.position = Origin.transform.position;
            charge.SetActive(true);
            GameObjectAudioHelper.PlayClipOneShot(this,chargeClip);
            StartCoroutine(fireStone());
        });
    }
    IEnumerator fireStone()
    {
        yield return new WaitForSeconds(PrepareTime * 0.75f);
        charge.SetActive(false);
        if (TargetNum == 0)
        {
            TargetNum = 1;
        }
        // Sized to TargetNum, while index counts the slots actually filled, which is fewer when
        // there are not enough interior nature blocks.
        var blocklist = new BaseBlock[TargetNum];
        var index = 0;
        // Keeps only cells off the outer border, e.g. x from 1 to BattleXNum-2; ordering by a
        // fresh Guid per element shuffles them, so walking the list in order picks random blocks.
        var list = Blocks.FindAll(t =>t.BattlePosX>0 &&t.BattlePosX < Global.BattleXNum-1  &&t.BattlePosY>0&&t.BattlePosY < Global.BattleYNum - 1).OrderBy(x => Guid.NewGuid());
        foreach (var block in list)
        {
            if (BlockHelper.IsNature(block))
            {
                block.LockFrom = Origin.BlockKey;
                blocklist[index] = block;
                index++;
                if (index == TargetNum)
                {
                    break;
                }
            }
        }
        for (int i = 0; i < index; i++)
        {
            var block = blocklist[i];
            // Each stone starts 0.05 s after the previous one, so with three targets the last
            // starts at 0.1 s.
            StartCoroutine(fireSingleStone(block, i * 0.05f)); 
        }
        // The wait is measured from launching the stones, so castOver runs when the first stone's
        // enemy is placed, and later stones land up to (index-1)×0.05 s after.
        yield return new WaitForSeconds(EffectTime);
        castOver();
    }

    IEnumerator fireSingleStone(BaseBlock target, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Each stone is spawned at the caster's current raised position and given EffectTime, the
        // same span this coroutine waits before placing the enemy.
        var fire=GameObject.Instantiate(singleStonePrefab);
        fire.transform.position = Origin.transform.position;
        fire.Init(Origin,target,EffectTime);
        yield return new WaitForSeconds(EffectTime);
        // A stonePrefab enemy takes the target's grid cell and the target block is then hidden.
        Battle_Manager.SetSingleEnemy(stonePrefab, target.BattlePos);
        target.Hide(0,true,false,0.25f,0);
    }

    void castOver()
    {
        // Picks a random corner cell (x and y each at 0 or the last index) holding a nature block;
        // First throws if no such block exists.
        var decideblock = Blocks.FindAll(t => (t.BattlePosX == 0 || t.BattlePosX == Global.BattleXNum - 1) && (t.BattlePosY == 0 || t.BattlePosY == Global.BattleYNum - 1) && BlockHelper.IsNature(t)).OrderBy(x => Guid.NewGuid()).First();
        decideblock.LockFrom = Origin.BlockKey;
        var oldpos3 = decideblock.transform.position;
        // The grid positions are swapped at once, before the tweens finish: the caster takes the
        // corner cell and the corner block takes the caster's pre-lift cell.
        var oldpos4 = decideblock.BattlePos;
        Origin.BattlePos = oldpos4;
        decideblock.BattlePos = oldoriginbattlepos;
        LeanTween.move(Origin.gameObject, oldpos3, AfterTime).setEaseInOutCubic().setOnComplete(() =>
         {
             (Origin as EnemyBaseBlock).SetLayer("Block");
         });
        var blockscale = decideblock.transform.localScale;
        // The corner block shrinks to zero over half of AfterTime, jumps to the caster's recorded
        // world position while invisible, then regrows over the other half; its lock is cleared
        // when the regrow starts.
        LeanTween.scale(decideblock.gameObject, Vector3.zero, AfterTime / 2).setOnComplete(() =>
         {
             decideblock.transform.position = oldoriginpos;
             LeanTween.scale(decideblock.gameObject, blockscale ,AfterTime/2);
             decideblock.LockFrom = string.Empty;
         });
        
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
