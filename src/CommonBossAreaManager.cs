/*
 * Runs an area that spawns one boss, picked at random, and wins the stage when any Boss-quality
 * enemy dies. Init copies the inspector Boss array into bosslist, and GetEnemyPrefabs draws from
 * that list, so Init must run first. CheckAreaOver always returns false; CheckStageWin decides the
 * stage. CheckGameWin returns the inspector flag isGameEnd.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 常规简单的、随机的boss战区间
/// </summary>
public class CommonBossAreaManager : SingleAreaStorage
{
    /// <summary>
    /// 只包含boss的敌人列表
    /// </summary>
    [Tooltip("Boss列表")]
    [SerializeField] public EnemyBaseBlock[] Boss;

    List<EnemyBaseBlock> bosslist = new List<EnemyBaseBlock>();
    bool bossKilled;
    bool hasBorn;
    [SerializeField] bool isGameEnd;
    public override void Init(int rounds, int kills, int currentAreaRounds = 0, int currentAreaKills = 0, int currentAreaBorns = 0, int currentAreaEvents = 0)
    {
        // Each call appends the whole Boss array to bosslist again.
        base.Init(rounds, kills, currentAreaRounds, currentAreaKills, currentAreaBorns, currentAreaEvents);
        for(int i=0;i<Boss.Length;i++)
        {
            bosslist.Add(Boss[i]);
        }
    }
    public override void AddKilled(EnemyBaseBlock enemy)
    {
        base.AddKilled(enemy);
        // Any enemy with Boss quality counts, not only the one this area spawned.
        if(enemy.Enemyquality==EnemyQuality.Boss)
        {
            bossKilled = true;
        }
    }

    public override bool CheckAreaOver()
    {
        return false;
    }

    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        // hasBorn limits the area to one spawn call that returns a boss; later calls return null.
        if (hasBorn)
        {
            return null;
        }
        List<EnemyBaseBlock> resultList = new List<EnemyBaseBlock>();
        // The exclusive int upper bound keeps the index within 0 to Count - 1; the list needs at
        // least one entry.
        EnemyBaseBlock thisEnemy = bosslist[UnityEngine.Random.Range(0, bosslist.Count)];
        resultList.Add(thisEnemy);
        hasBorn = true;
        return resultList;
    }
    public override bool CheckStageWin()
    {
        if(bossKilled)
        {
            return true;
        }
        return false;
    }

    public override bool CheckGameWin()
    {
        return isGameEnd;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
