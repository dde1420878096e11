/*
 * Runs an area of random enemies and events. Each spawn call makes one 1-100 roll, checks it
 * against the single, double and triple odds to get a count, and caps that count by the slot
 * limit, the same-time limit and the area total. Each enemy is then chosen with a further roll
 * against the Rate thresholds. Events come from the queued necessary events first, then from a
 * percentage roll within TotalEventMax. The area ends on the chosen FinishCondition or once
 * RoundLimit area rounds have passed.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 常规简单的、全数量随机的战斗或事件区间。
/// </summary>
public class CommonRandomAreaManager : SingleAreaStorage
{
    /// <summary>
    /// 平常事件，将会生成具有一定概率的事件。
    /// </summary>
    [Tooltip("随机事件列表")]
    [SerializeField] 
    public EventOption[] RandomEvents;

    [Space(10)]
    [Header("区间切换相关")]
    [Tooltip("结束此关卡区间的条件")]
    public FinishCondition Condition;
    [Tooltip("结束此关卡的数量")]
    public int FinishNum;
    [Header("敌人设置")]
    [Tooltip("以1-100为基数，单个、两个、三个敌人出现的概率")]
    public int SingleEnemy = 50;
    public int DoubleEnemy = 10;
    public int TripleEnemy = 1;
    /// <summary>
    /// <para>此区域可生成敌人的次数</para>
    /// <para>为-1时无限制</para>
    /// </summary>
    [Tooltip("本区间可出现敌人的上限，为-1是不限制")]
    public int EnemyLimit = -1;
    /// <summary>
    /// 同时生成的敌人数量
    /// </summary>
    [Tooltip("本区间同时出现敌人的数目上限")]
    public int EnemySametimeLimit = 10;
    /// <summary>
    /// 敌人列表
    /// </summary>
    [Tooltip("敌人列表")]
    [SerializeField]
    public EnemyOption[] Enemies;

    [Space(10)]
    [Header("事件相关")]
    [Tooltip("本区间每个回合生成随机事件的概率")]
    public int RandomEventRate = 5;
    [Tooltip("本区间生成所有事件的数量上限")]
    public int TotalEventMax = 2;

    /// <summary>
    /// 本区域回合上限
    /// </summary>
    [Tooltip("此区间回合上限，到达直接进入下一区间")]
    public int RoundLimit = 999;
    
    /// <summary>
    /// Only the selected condition is checked, then the round limit applies to every condition.
    /// </summary>
    public override bool CheckAreaOver()
    {
        switch(Condition)
        {
            case FinishCondition.AreaKills:
                if(CurrentAreaKills>=FinishNum)
                {
                    return true;
                }
                break;
            case FinishCondition.AreaRounds:
                if(CurrentAreaRounds>=FinishNum)
                {
                    return true;
                }
                break;
            case FinishCondition.EnemyKill:
                if(EnemyKills>=FinishNum)
                {
                    return true;
                }
                break;
            case FinishCondition.Round:
                // This case uses >, unlike the others: with FinishNum 10 it ends when Rounds
                // reaches 11.
                if(Rounds>FinishNum)
                {
                    return true;
                }
                break;
        }
        // Whatever the condition, the area ends once it reaches RoundLimit area rounds.
        if(CurrentAreaRounds>=RoundLimit)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// 获取要出现的敌人
    /// </summary>
    /// <param name="emptySlot"></param>
    /// <param name="currentLiveEnemy"></param>
    /// <returns></returns>
    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptySlot, int currentLiveEnemy)
    {
        if(Enemies.Length==0)
        {
            return null;
        }
        int spawnnum = 0;
        
        //计算应该召唤的敌人数量
        int randomborn = UnityEngine.Random.Range(1, 101);
        if (emptySlot>=1&&CheckBornEnemy(1,currentLiveEnemy)&&randomborn<=SingleEnemy)
        {
            spawnnum++;
        }
        if(emptySlot>=2&&CheckBornEnemy(2,currentLiveEnemy)&&randomborn<=DoubleEnemy)
        {
            spawnnum++;
        }
        if(emptySlot>=3&&CheckBornEnemy(3,currentLiveEnemy)&&randomborn<=TripleEnemy)
        {
            spawnnum++;
        }
        //如果敌人数量为零则返回空
        if(spawnnum==0)
        {
            return null;
        }
        //将要生成的敌人预设体放到List中
        List<EnemyBaseBlock> resultList = new List<EnemyBaseBlock>();
        // The loop calls GenerateEnemyPrefab once for each enemy counted above, and each call
        // makes its own roll.
        for (int i=0;i<spawnnum;i++)
        {
            resultList.Add(
                GenerateEnemyPrefab()
                );
        }
        //去除此时问题的null，这些null来自于敌人的预设体为null
        resultList.RemoveAll(t=>t==null);
        return resultList;
    }

    /// <summary>
    /// Here emptySlot is the number of enemies about to spawn. It must fit under EnemySametimeLimit
    /// together with the live enemies, and under EnemyLimit together with those already spawned in
    /// the area: with EnemyLimit 5 and 4 already spawned, 1 passes and 2 fails.
    /// </summary>
    private bool CheckBornEnemy(int emptySlot,int currentLiveEnemy)
    {
        if(currentLiveEnemy+emptySlot>EnemySametimeLimit)
        {
            return false;
        }
        if(EnemyLimit==-1)
        {
            return true;
        }
        if (EnemyLimit >= CurrentAreaBorns+emptySlot)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取敌人的预设体
    /// </summary>
    /// <returns></returns>
    private EnemyBaseBlock GenerateEnemyPrefab()
    {
        // The first option whose Rate is at least the roll wins, so Rates act as ascending
        // cumulative thresholds in array order. With Rates 60 and 100, a roll of 45 picks the
        // first and 75 the second. When no Rate reaches the roll the result is null.
        int enemyfindnum = UnityEngine.Random.Range(1, 101);
        foreach (var enemy in Enemies)
        {
            if (enemyfindnum <= enemy.Rate)
            {
                return enemy.Enemy;
            }
        }
        return null;
    }

    public override EventOption GetEventPrefab()
    {
        // Queued necessary events come first, in order, and are not limited by TotalEventMax.
        if (NecessaryEvents != null && NecessaryEvents.Count > 0)
        {
            var result = NecessaryEvents[0];
            NecessaryEvents.RemoveAt(0);
            return result;
        }
        if(CurrentAreaEvents>=TotalEventMax)
        {
            return null;
        }
        if (RandomEvents == null || RandomEvents.Length == 0)
        {
            return null;
        }

        // RandomEventRate is a percent chance on each call; when it hits, one event is picked with
        // equal odds.
        int generateRandom = UnityEngine.Random.Range(1, 101);
        if (generateRandom <= RandomEventRate)
        {
            int index = UnityEngine.Random.Range(0, RandomEvents.Length);
            return RandomEvents[index];
        }
        return null;
    }

    [Serializable]
    public enum FinishCondition
    {
        EnemyKill,
        Round,
        AreaKills,
        AreaRounds
    }
}
