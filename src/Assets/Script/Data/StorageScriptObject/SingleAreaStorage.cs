/*
 * Base component for one area of a stage. It tracks run-wide and per-area counts of rounds, kills,
 * spawned enemies and events, plus a first-in first-out queue of events that must appear. The Add
 * methods update the counters, and GetEventPrefab takes queued events in order. The Check and
 * StepOver hooks here never signal a win or an event. Subclasses override them and must supply
 * enemy prefabs and the area-over test.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Script.Data.StorageScriptObject
{
    public abstract class SingleAreaStorage : MonoBehaviour
    {

        public delegate void SpeechDelegate(SingleAreaStorage sender, BaseBlock block, PlayerSpeechText[] texts);

        public event SpeechDelegate OnSpeech;

        /// <summary>
        /// 总回合数
        /// </summary>
        public int Rounds { get; protected set; }

        /// <summary>
        /// 总杀敌数
        /// </summary>
        public int EnemyKills { get; protected set; }

        /// <summary>
        /// 本关卡回合数
        /// </summary>
        public int CurrentAreaRounds { get; protected set; }

        /// <summary>
        /// 本关卡杀敌数
        /// </summary>
        public int CurrentAreaKills { get; protected set; }

        /// <summary>
        /// 本关卡敌人生成数
        /// </summary>
        public int CurrentAreaBorns { get; protected set; }

        /// <summary>
        /// 本关卡可解锁事件数(刷出事件方块数)
        /// </summary>
        public int CurrentAreaEvents { get; protected set; }

        /// <summary>
        /// Null until the first AddNecessaryEvent; used as a queue, so entries leave from the front
        /// in the order they were added.
        /// </summary>
        protected List<EventOption> NecessaryEvents { get; set; }

        /// <summary>
        /// 初始化统计
        /// </summary>
        /// <param name="rounds">总回合数</param>
        /// <param name="kills">总杀敌数</param>
        /// <param name="currentAreaRounds">本关卡回合数</param>
        /// <param name="currentAreaKills">本关卡杀敌数</param>
        /// <param name="currentAreaBorns">本关卡敌人生成数</param>
        /// <param name="currentAreaEvents">本关卡可解锁事件数(刷出事件方块数)</param>
        public virtual void Init(int rounds, int kills, int currentAreaRounds = 0, int currentAreaKills = 0,
            int currentAreaBorns = 0, int currentAreaEvents = 0)
        {
            // Totals come from the caller and the area counts default to zero, so a two-argument
            // call starts a fresh area: Init(40, 12) gives Rounds 40, EnemyKills 12 and every area
            // count 0.
            this.Rounds = rounds;
            this.EnemyKills = kills;
            this.CurrentAreaEvents = currentAreaEvents;
            this.CurrentAreaKills = currentAreaKills;
            this.CurrentAreaBorns = currentAreaBorns;
            this.CurrentAreaRounds = currentAreaRounds;
        }

        /// <summary>
        /// 增加回合
        /// </summary>
        public virtual void AddRound()
        {
            // A round counts toward both the run total and the current area.
            Rounds++;
            CurrentAreaRounds++;
        }

        /// <summary>
        /// 增加生成的敌人数
        /// </summary>
        /// <param name="enemy">生成的敌人prefab</param>
        public virtual void AddEnemyBorn(BaseBlock enemy)
        {
            // Only the area count changes, since there is no run-wide spawn total; the base counts
            // one per call whatever enemy is passed.
            CurrentAreaBorns++;
        }

        /// <summary>
        /// 增加杀敌数
        /// </summary>
        /// <param name="enemy">失去生命的敌人</param>
        public virtual void AddKilled(EnemyBaseBlock enemy)
        {
            // Like a round, a kill raises both the run total and the area count.
            EnemyKills++;
            CurrentAreaKills++;
        }

        /// <summary>
        /// 增加获得事件数
        /// </summary>
        /// <param name="eventOne"></param>
        public virtual void AddEvent(BaseBlock eventOne)
        {
            CurrentAreaEvents++;
        }

        /// <summary>
        /// 获取一个事件
        /// </summary>
        /// <returns></returns>
        public virtual EventOption GetEventPrefab()
        {
            // An empty or never-created queue yields null, so callers must handle having no event.
            if (NecessaryEvents == null || NecessaryEvents.Count == 0)
            {
                return null;
            }
            // Taking the front element keeps first-in first-out order: after adding A then B,
            // calls return A, then B, then null.
            var evnetOne = NecessaryEvents[0];
            NecessaryEvents.RemoveAt(0);
            return evnetOne;
        }
        /// <summary>
        /// 添加一个前置事件
        /// </summary>
        /// <param name="eventPrefab">get 版本的</param>
        /// <param name="quality">get 版本的品质</param>
        public virtual void AddNecessaryEvent(EventBaseBlock eventPrefab, BlockQuality quality)
        {
            // The list is created lazily, so an area with no required events never allocates it.
            if (NecessaryEvents == null)
            {
                NecessaryEvents = new List<EventOption>();
            }
            NecessaryEvents.Add(new EventOption
            {
                EventPrefab = eventPrefab,
                EventQuality = quality
            });
        }
        /// <summary>
        /// 基类 永假
        /// </summary>
        /// <returns>false</returns>
        public virtual bool CheckStageWin()
        {
            return false;
        }

        /// <summary>
        /// 基类 永假
        /// </summary>
        /// <returns>false</returns>
        public virtual bool CheckGameWin()
        {
            return false;
        }

        /// <summary>
        /// 检查在battle的阶段是否触发event 每个分支自己重写
        /// </summary>
        /// <param name="step"></param>
        /// <param name="battleManager"></param>
        /// <returns></returns>
        public virtual bool CheckStepOverEvent(BattleManager.Step step, BattleManager battleManager)
        {
            return false;
        }

        /// <summary>
        /// 触发battle阶段的event
        /// </summary>
        /// <param name="step"></param> 
        /// <param name="battleManager"></param>
        /// <returns>delaytime</returns>
        public virtual float StepOverEvent(BattleManager.Step step, BattleManager battleManager)
        {
            // The base adds no delay.
            return 0;
        }

        /// <summary>
        /// Subclasses decide which enemies to spawn from the number of free slots and the enemies
        /// still alive.
        /// </summary>
        public abstract List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy);

        public abstract bool CheckAreaOver();
    }
}
