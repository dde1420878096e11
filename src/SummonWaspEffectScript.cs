/*
 * After a summon particle plays at the caster for PrepareTime, two wasp enemies are placed on
 * random nature blocks picked by GetRandomNatureFarFromTarget with a distance argument of 2. Each
 * replaced block is locked to the caster and then hidden. Each wasp receives the player's grid and
 * world position through SetBomb and has ActiveRound set to 2.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;

public class SummonWaspEffectScript : BaseEffect
{
    [SerializeField] EnemyBaseBlock waspPrefab;
    [SerializeField] ParticleSystem summonPS;
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast());
    }
    IEnumerator cast()
    {
        summonPS.Play();
        summonPS.transform.position = Origin.ShowObjectSprite.transform.position;
        yield return new WaitForSeconds(PrepareTime);
        for(int i=0;i<2;i++)
        {
            var targetblock = BlockHelper.GetRandomNatureFarFromTarget(Blocks, Target, 2, false);
            targetblock.LockFrom=Origin.BlockKey;
            // The block's grid cell is passed before the block is hidden, so the wasp takes
            // exactly that cell.
            var wasp = Battle_Manager.SetSingleEnemy(waspPrefab, targetblock.BattlePos) as WaspChargerManager;
            wasp.SetBomb(Battle_Manager.Player.BattlePos, Battle_Manager.Player.transform.position);
            wasp.ActiveRound = 2;
            // The 0 to 1 value tween is used only as a 0.3 s timer; the value itself is ignored.
            LeanTween.value(0,1,0.3f).setOnComplete(() =>
            {
                wasp.ShowSleepEmoji(false);
            });
            targetblock.Hide(0,true,true,0.25f,5f);
        }
        summonPS.Stop();
    }
}
