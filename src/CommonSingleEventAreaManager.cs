/*
 * Runs an enemy-free area that offers one configured event at the configured quality, then ends
 * after stayRound area rounds.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 整个区间只有指定事件的区间
/// </summary>
public class CommonSingleEventAreaManager : SingleAreaStorage
{
    [SerializeField] EventBaseBlock singleEvent;
    [SerializeField] BlockQuality eventQuality;
    /// <summary>
    /// The number of area rounds before CheckAreaOver reports the area finished.
    /// </summary>
    [SerializeField] int stayRound = 3;
    bool hasEvent;

    public override bool CheckAreaOver()
    {
        if(CurrentAreaRounds>=stayRound)
        {
            return true;
        }
        return false;
    }

    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        return null;
    }

    public override EventOption GetEventPrefab()
    {
        // The event is offered once, and only while the area has counted no events.
        if(!hasEvent&&CurrentAreaEvents==0)
        {
            hasEvent = true;
            EventOption option = new EventOption();
            option.EventPrefab = singleEvent;
            option.EventQuality = eventQuality;
            return option;
        }
        return null;
        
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
