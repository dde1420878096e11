/*
 * Places one seed enemy on the centre nature block at the first BlockReady step and wins the stage
 * once a RafflesiaManager or SmellyRafflesiaManager reaches AddKilled. hasBornSeed stops a second
 * seed, CheckAreaOver always returns false, and GetEnemyPrefabs returns null, so this class adds
 * no other enemies.
 */
using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Block.Base;
using Assets.Script.Main;
using Assets.Scripts.Common;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Block;

public class ToxicLairRafflesiaAreaManager : SingleAreaStorage
{
    [SerializeField]
    private EnemyBaseBlock rafflesiaSeedPrefab;

    private bool hasBornSeed;

    private EnemyBaseBlock rafflesiaSeed;

    private bool allKilled;



    public override bool CheckStageWin()
    {
        if (allKilled)
            return true;

        return false;
    }

    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        return null;
    }
    public override bool CheckStepOverEvent(BattleManager.Step step, BattleManager battleManager)
    {
        if (step == BattleManager.Step.BlockReady)
        {
            if (!hasBornSeed)
            {
                return true;
            }
        }
        return false;
    }
    public override float StepOverEvent(BattleManager.Step step, BattleManager battleManager)
    {
        var targetPos = BlockHelper.GetCenterNature(battleManager.Blocks);
        var seed = battleManager.SetSingleEnemy(rafflesiaSeedPrefab, targetPos.BattlePos);
        // The seed is marked CanNotDie and hooked to OnCloseToDead as it is placed.
        seed.CanNotDie = true;
        seed.OnCloseToDead += Seed_OnCloseToDead;
        targetPos.Hide(0, true, false, 0.25f, 1);
        hasBornSeed = true;
        return 1;
    }
    public override void AddKilled(EnemyBaseBlock enemy)
    {
        base.AddKilled(enemy);
        // The win depends on the enemy's runtime type, not the instance, so any killed Rafflesia
        // or SmellyRafflesia counts, including ones this class did not place.
        if (enemy is RafflesiaManager || enemy is SmellyRafflesiaManager)
            allKilled = true;
    }

    private void Seed_OnCloseToDead(EnemyBaseBlock sender)
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override bool CheckAreaOver()
    {
        return false;
    }
}
