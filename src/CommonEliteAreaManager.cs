/*
 * Runs an elite area. The listed elites are handed out in order as slots free up. The kill that
 * brings area kills up to the number of elites queues a Rare reward event once. The area then ends
 * after RestAfterAllKilled more rounds. Init must run first to fill the spawn queue, and AddKilled
 * has to come before the AddRound calls so the rest rounds are counted.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 精英敌人区间，杀光指定数量的敌人，将会生成一个宝箱，停留一段时间。
/// </summary>
public class CommonEliteAreaManager : SingleAreaStorage
{

    /// <summary>
    /// 精英敌人的列表
    /// </summary>
    [Tooltip("精英敌人列表")]
    [SerializeField] public EnemyBaseBlock[] EliteEnemies;

    /// <summary>
    /// 奖励
    /// </summary>
    [SerializeField] EventBaseBlock rewardEvent;

    /// <summary>
    /// 消灭所有敌人后的剩余回合数
    /// </summary>
    [Tooltip("消灭所有敌人后的休息回合数")]
    [SerializeField] public int RestAfterAllKilled = 5;

    /// <summary>
    /// 已经进行过的休息回合数
    /// </summary>
    int restRound;

    /// <summary>
    /// A queue copied from EliteEnemies; entries are removed as they are spawned, so each elite
    /// spawns once.
    /// </summary>
    List<EnemyBaseBlock> enemylist = new List<EnemyBaseBlock>();

    /// <summary>
    /// 是否已杀光所有敌人
    /// </summary>
    bool allKilled;

    bool addReward;
    public override void Init(int rounds, int kills, int currentAreaRounds = 0, int currentAreaKills = 0, int currentAreaBorns = 0, int currentAreaEvents = 0)
    {
        base.Init(rounds, kills, currentAreaRounds, currentAreaKills, currentAreaBorns, currentAreaEvents);
        for(int i=0;i<EliteEnemies.Length;i++)
        {
            enemylist.Add(EliteEnemies[i]);
        }
    }
    public override bool CheckAreaOver()
    {
        //所有精英被消灭，并休息到一定回合数
        if(restRound>=RestAfterAllKilled)
        {
            return true;
        }
        return false;
    }

    public override void AddKilled(EnemyBaseBlock enemy)
    {
        base.AddKilled(enemy);
        // Only the count of area kills is compared, so any kill counts toward the number of
        // elites.
        if(CurrentAreaKills>=EliteEnemies.Length)
        {
            allKilled = true;
            // addReward guards against queueing the reward again on later kills.
            if(!addReward)
            {
                addReward = true;
                AddNecessaryEvent(rewardEvent, BlockQuality.Rare);
            }
        }
    }

    /// <summary>
    /// Rest rounds count only once all elites are dead: with RestAfterAllKilled 5, the area ends on
    /// the fifth round after that.
    /// </summary>
    public override void AddRound()
    {
        base.AddRound();
        if(allKilled)
        {
            restRound++;
        }
    }

    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        // The next elites fill as many empty slots as the queue can: with 3 queued and 2 slots,
        // two spawn now and the third on a later call. An empty queue yields an empty list.
        List<EnemyBaseBlock> resultlist = new List<EnemyBaseBlock>();
        for(int i=0;i<emptyslot;i++)
        {
            if(enemylist.Count>0)
            {
                resultlist.Add(enemylist[0]);
                enemylist.RemoveAt(0);
            }
        }
        return resultlist;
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
