/*
 * Tracks a battle's progress through the areas of a stage. It counts rounds and kills for the
 * whole stage, while a single SingleAreaStorage, instantiated from the stage's Areas list, holds
 * the per-area counts and answers spawn and event queries. The first Init starts a new stage at
 * area 0 and calls NextRound, so play begins at round 1. The second Init restores every counter
 * from a saved GameStatusModel without advancing. NextRound swaps the current area for the next
 * one once the area reports it is over.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class BattleRoundManager : MonoBehaviour
{
    private BattleManager battleManager;

    public StageStorage CurrentStage { get; private set; }
    public SingleAreaStorage CurrentArea { get; private set; }

    /// <summary>
    /// Stage-wide totals; the CurrentArea properties below read the same kinds of counts for the
    /// current area only.
    /// </summary>
    public int Round { get; set; }
    public int Kill { get; set; }
    public int EliteKill { get; set; }
    public int CurrentAreaIndex { get; set; }

    public int CurrentAreaRound
    {
        get
        {
            return CurrentArea.CurrentAreaRounds;
        }
    }

    public int CurrentAreaKill
    {
        get
        {
            return CurrentArea.CurrentAreaKills;
        }
    }

    public int CurrentAreaEnemyBorn
    {
        get
        {
            return CurrentArea.CurrentAreaBorns;
        }
    }

    public int CurrentAreaEventBorn
    {
        get
        {
            return CurrentArea.CurrentAreaEvents;
        }
    }

    public void Init(BattleManager _battleManager, StageStorage stage)
    {
        battleManager = _battleManager;

        CurrentStage = stage;
        Round = 0;
        CurrentAreaIndex = 0;
        CurrentArea = Instantiate(CurrentStage.Areas[CurrentAreaIndex]).GetComponent<SingleAreaStorage>();
        CurrentArea.Init(0, 0, 0, 0, 0, 0);
        NextRound();
    }

    //载入
    public void Init(BattleManager _battleManager, StageStorage stage, GameStatusModel status)
    {
        battleManager = _battleManager;

        CurrentStage = stage;
        CurrentAreaIndex = status.CurrentStageArea;
        Round = status.CurrentStageRound;
        Kill = status.CurrentStageKill;
        EliteKill = status.CurrentStageEliteKill;
        CurrentArea = Instantiate(CurrentStage.Areas[CurrentAreaIndex]).GetComponent<SingleAreaStorage>();
        // Hands the saved stage totals and per-area counts to the new area, so a loaded game
        // resumes inside the area it was saved in.
        CurrentArea.Init(Round, Kill, status.CurrentAreaRound, status.CurrentAreaKill, status.CurrentAreaEnemyBorn, status.CurrentAreaEvent);

    }

    public List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        return CurrentArea.GetEnemyPrefabs(emptyslot, currentLiveEnemy);
    }

    public void AddEnemyKill(EnemyBaseBlock enemy)
    {
        // Kill counts every enemy, elites included; EliteKill is counted on top of it.
        Kill++;
        CurrentArea.AddKilled(enemy);

        if (enemy.Enemyquality == EnemyQuality.Elite)
        {
            EliteKill++;
        }
    }

    public void AddEnemyBorn(BaseBlock enemy)
    {
        CurrentArea.AddEnemyBorn(enemy);
    }

    public void AddEvent(BaseBlock eventOne)
    {
        CurrentArea.AddEvent(eventOne);
    }

    public void AddNecessaryEvent(EventBaseBlock eventPrefab, BlockQuality quality)
    {
        CurrentArea.AddNecessaryEvent(eventPrefab, quality);
    }

    public EventOption GetEventPrefab()
    {
        return CurrentArea.GetEventPrefab();
    }

    /// <summary>
    /// The round always advances, even in the final area; the area changes only when CheckAreaOver
    /// returns true. With three areas, finishing area 0 loads area 1, while finishing area 2 keeps
    /// it in place.
    /// </summary>
    public void NextRound()
    {
        Round++;
        CurrentArea.AddRound();
        if (CurrentAreaIndex >= CurrentStage.Areas.Count)
        {
            return;
        }
        if (CurrentArea.CheckAreaOver())
        {
            if (CurrentAreaIndex + 1 >= CurrentStage.Areas.Count)
            {
                return;
            }
            // The old area is destroyed before the next one is created, so only one area object
            // exists and the new one starts with zeroed counts.
            Destroy(CurrentArea.gameObject);
            CurrentArea = null;
            CurrentAreaIndex++;
            // The last area is kept in place, so CurrentAreaIndex stays below Areas.Count here.
            CurrentArea = Instantiate(CurrentStage.Areas[CurrentAreaIndex]).GetComponent<SingleAreaStorage>();
            CurrentArea.Init(0, 0, 0, 0, 0, 0);
            UpdateLevelLog();
        }
    }

    /// <summary>
    /// Sends a Unity Analytics custom event each time a new area begins. The area name is the
    /// instantiated object's name, which Unity suffixes with "(Clone)".
    /// </summary>
    private void UpdateLevelLog()
    {
        string eventName = "Level Process";
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("Stage", CurrentStage.Level);
        dic.Add("AreaIndex", CurrentAreaIndex);
        dic.Add("Area", CurrentArea.name);

        AnalyticsEvent.Custom(eventName, dic);
    }

    public bool CheckStepOverEvent(BattleManager.Step currentStep)
    {
        return CurrentArea.CheckStepOverEvent(currentStep, battleManager);
    }

    public float StepOverEvent(BattleManager.Step currentStep)
    {
        return CurrentArea.StepOverEvent(currentStep,battleManager);
    }
}
