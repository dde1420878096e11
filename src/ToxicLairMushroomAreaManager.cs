/*
 * Spawns a set number of enemies, one per BlockReady step, and reports the area over once that
 * many are placed. CheckStepOverEvent asks for an event while currentEnemy < enemyCount.
 * StepOverEvent places one enemy on a random nature block, hides that block and counts it, and
 * CheckAreaOver compares the same two numbers. With enemyCount 2, the first two BlockReady steps
 * spawn one enemy each and CheckAreaOver then returns true, whether or not they were killed.
 */
using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Block.Base;
using Assets.Script.Main;
using Assets.Scripts.Common;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Block;

public class ToxicLairMushroomAreaManager : SingleAreaStorage
{
    [SerializeField]
    private EnemyBaseBlock enemyPrefab;
    private int currentEnemy = 0;

    [SerializeField]
    private int enemyCount = 2;


    public override bool CheckAreaOver()
    {
        if (currentEnemy >= enemyCount)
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
            if (currentEnemy < enemyCount)
                return true;
        }
        return false;

    }
    public override float StepOverEvent(BattleManager.Step step, BattleManager battleManager)
    {
        var targetPos = BlockHelper.GetRandomNature(battleManager.Blocks, false);
        var enemy = battleManager.SetSingleEnemy(enemyPrefab, targetPos.BattlePos);
        targetPos.Hide(0, true, false, 0.25f, 1);
        currentEnemy++;
        return 1;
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
