/*
 * Runs an area with no enemies that offers the bonfire event once and ends after seven rounds.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 只有篝火的事件区间
/// </summary>
public class CommonBonfireAreaManager : SingleAreaStorage
{
    /// <summary>
    /// 只在此区间出现篝火
    /// </summary>
    [SerializeField] EventBaseBlock bonfire;

    /// <summary>
    /// Set when the bonfire is first offered, so later calls return null.
    /// </summary>
    bool hasbonfire;
    public override EventOption GetEventPrefab()
    {
        // The bonfire is offered only while the area has counted no events.
        if(!hasbonfire&&CurrentAreaEvents==0)
        {
            hasbonfire = true;
            EventOption option = new EventOption();
            option.EventPrefab = bonfire;
            option.EventQuality = BlockQuality.Normal;
            return option;
        }
        return null;
        
    }

    public override bool CheckAreaOver()
    {
        // The area ends once seven area rounds have passed.
        if(CurrentAreaRounds>=7)
        {
            return true;
        }
        return false;
    }

    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        return null;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
