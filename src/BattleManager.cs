/*
 * Coordinates one battle scene: it picks the stage, gathers the sibling battle components, and
 * either starts a fresh battle or restores a saved one. After that it runs a turn cycle of Step
 * values. NextStep chooses the next step from StepList and puts a BlockSet step after every step
 * that asks for one. StepEvent hands the new step's work to sub-managers and records their names
 * in StepSubList, and FinishSubStep removes each name as that manager reports back, advancing the
 * cycle once the list is empty. Player drag input arrives through the controller events and drives
 * the link, combat preview and UI while the turn is waiting in PlayerLink. Win, lose, abandon and
 * quit paths write progress through UserData, tear down the battle objects and change scene.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using Assets.Script.PlayerLevelEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// StageReady is used only before the first step change and Result is terminal, because
    /// NextStep returns early there. EventRunning and Pause hold the turn in place until the
    /// matching finish or unpause call restores the step.
    /// </summary>
    public enum Step
    {
        StageReady = 0,
        PlayerReady,
        PlayerLink,
        LinkActive,
        BlockReady,
        BlockRunning,
        BlockSet,
        Result,
        EventRunning,
        Pause
    }

    public delegate void StepChangeDelegate(Step CurrentStep, Step PrevStep);

    /// <summary>
    /// Signature of OnLinkChange and OnLinkOver; the argument is the block the drag gesture is
    /// currently on.
    /// </summary>
    public delegate void LinkChangeDelegate(BaseBlock currentSelect);

    /// <summary>
    /// One entry of the turn table: the step that follows CurrentStep. When NeedBlockSet is true,
    /// NextStep goes through a BlockSet step first and takes NextStep only after BlockSet
    /// completes.
    /// </summary>
    class StepModel
    {
        public StepModel(Step currentstep, Step nextstep, bool needblockset = true)
        {
            this.CurrentStep = currentstep;
            this.NextStep = nextstep;
            this.NeedBlockSet = needblockset;
        }

        public Step CurrentStep { get; set; }

        public Step NextStep { get; set; }

        public bool NeedBlockSet { get; set; }
    }

    protected BattleBlockManager battleBlockManager;
    protected BattleUIManager battleUIManager;
    protected BattleRoundManager battleRoundManager;
    protected BattleControllerManager battleControllerManager;
    protected BattleCombatManager battleCombatManager;
    protected BattleEventManager battleEventManager;
    protected BattleSpeechManager battleSpeechManager;
    protected PlayerLevelManager playerLevelManager;

    public BattleResultManager Result;

    /// <summary>
    /// Turn table keyed by step, filled once in InitStep. Lookups for StageReady, BlockSet, Result,
    /// EventRunning or Pause would find no key, which is why NextStep handles StageReady and
    /// BlockSet separately and returns early on Result.
    /// </summary>
    private Dictionary<Step, StepModel> StepList = new Dictionary<Step, StepModel>();
    /// <summary>
    /// Names of the sub-managers whose work for the current step is still running. Each name is
    /// removed by FinishSubStep, and the turn advances when the list empties.
    /// </summary>
    private List<string> StepSubList = new List<string>();

    private bool HasWin = false;

    /// <summary>
    /// Running combat preview for the current drag. startLink resets it, and each link change
    /// updates it by ref through the combat manager.
    /// </summary>
    private BlockActiveModel activeTestResult;

    /// <summary>
    /// True from the start of a drag until its link-over handler runs, and it stays true even if
    /// the block manager refused the start. While it is true, CanPause refuses.
    /// </summary>
    private bool isLinking = false;

    public Canvas UICanvas
    {
        get
        {
            return battleUIManager.UICanvas;
        }
    }
    // blockmanager
    public PlayerBaseBlock Player
    {
        get { return battleBlockManager.CurrentPlayer; }
    }
    public List<BaseBlock> Blocks
    {
        get { return battleBlockManager.Blocks; }
    }

    public List<BaseBlock> CurrentLinked
    {
        get { return battleBlockManager.LinkedBlock; }
    }

    public int CurrentAreaEnemyBorn
    {
        get
        {
            return battleRoundManager.CurrentAreaEnemyBorn;
        }
    }

    // round manager
    public int TotalKills
    {
        get
        {
            return battleRoundManager.Kill;
        }
    }

    public int EliteKills
    {
        get
        {
            return battleRoundManager.EliteKill;
        }
    }

    public int TotalRound 
    {
        get
        {
            return battleRoundManager.Round;
        }
    }

    public List<Assets.Script.PlayerLevelEffect.BaseLevelEffect> LevelEffectList
    {
        get
        {
            return playerLevelManager.LevelEffectList;
        }
    }


    /// <summary>
    /// Raised after a block is added to, removed from or restarts the link during a drag.
    /// </summary>
    public event LinkChangeDelegate OnLinkChange;
    /// <summary>
    /// Raised once per finished drag, after any step change that LinkOver caused.
    /// </summary>
    public event LinkChangeDelegate OnLinkOver;

    // combat manager
    public BlockActiveModel ActiveTestResult
    {
        get
        {
            return activeTestResult;
        }
    }

    public int CurrentGameLevel
    {
        get
        {
            return GameManager.Instance.PlayerInfo.CurrentGameLevel;
        }
    }

    /// <summary>
    /// Step active when StartEvent ran; FinishEvent puts it back before the event manager's
    /// completion is counted.
    /// </summary>
    private BattleManager.Step beforeEventStep;

    /// <summary>
    /// Setup order matters: components are fetched first, then the step table is built and the
    /// initial completion is registered, then the battle is initialised, and the input handlers are
    /// attached last.
    /// </summary>
    void Awake()
    {
        // if null, to stage0
        if (GameManager.Instance.Stages.Find(t => t.StageName == GameManager.Instance.PlayerInfo.Stage) == null
            || GameManager.Instance.PlayerInfo.Stage == StageText.None)
        {
            // A stage missing from the configured list, or StageText.None (which the lose and
            // final-win paths store), falls back to this stage.
            GameManager.Instance.PlayerInfo.Stage = StageText.CurseCave;
        }
        battleBlockManager = GetComponent<BattleBlockManager>();
        battleUIManager = GetComponent<BattleUIManager>();
        battleRoundManager = GetComponent<BattleRoundManager>();
        battleControllerManager = GetComponent<BattleControllerManager>();
        battleCombatManager = GetComponent<BattleCombatManager>();
        battleEventManager = GetComponent<BattleEventManager>();
        battleSpeechManager = GetComponent<BattleSpeechManager>();
        playerLevelManager = GetComponent<PlayerLevelManager>();

        // Starting StepSubList with the block manager's name means its first completion report
        // moves NextStep from StageReady to PlayerLink.
        InitStep();
        StepSubList.Clear();
        StepSubList.Add(battleBlockManager.ManagerName);

        // The condition amounts to "no running game or nothing saved". Only a running game that is
        // marked saved and has a loadable status resumes; a null status also falls back to a new
        // game.
        if (!GameManager.Instance.UserInfo.HasRunningGame || ( GameManager.Instance.UserInfo.HasRunningGame && !GameManager.Instance.PlayerInfo.HasSaved))
        {
            NewGameInit();
        }
        else
        {
            GameStatusModel status = UserData.LoadGameStatus();
            if (status != null)
            {
                ContinueInit(status);
            }
            else
            {
                NewGameInit();
            }
        }

        // 不一定有的动作，可能点的时候就没点中什么block
        battleControllerManager.OnBlockStay += BattleControllerManager_OnBlockStay;
        // 因为要播放移动动画
        battleControllerManager.OnLinkIncrease += BattleControllerManager_OnLinkIncrease;
        // 拖动开始
        battleControllerManager.OnLinkStart += BattleControllerManager_OnLinkStart;
        // 拖动结束
        battleControllerManager.OnLinkOver += BattleControllerManager_OnLinkOver;
        // block 查看隐藏
        battleControllerManager.OnBlockStayOver += BattleControllerManager_OnBlockStayOver;

        battleUIManager.OnShowBlockOver += BattleUIManager_OnShowBlockOver;

    }

    #region init game

    /// <summary>
    /// Initialises every sub-manager for a fresh battle on the current stage. The round and block
    /// managers go first, with the stage data.
    /// </summary>
    private void NewGameInit()
    {
        StageStorage stage = GameManager.Instance.Stages.Find(t => t.StageName == GameManager.Instance.PlayerInfo.Stage);

        battleRoundManager.Init(this, stage);
        battleBlockManager.InitBlock(this, stage);
        battleUIManager.InitUI(this);
        battleControllerManager.Init(this);
        battleCombatManager.Init(this);
        battleEventManager.Init(this);
        battleSpeechManager.Init(this, stage);
        playerLevelManager.Init(this);
    }

    /// <summary>
    /// Restores a battle saved at a bonfire. The round and block managers are rebuilt from the
    /// saved status, and the round and kill counters, level and experience bar are redrawn from the
    /// saved values.
    /// </summary>
    private void ContinueInit(GameStatusModel status)
    {
        StageStorage stage = GameManager.Instance.Stages.Find(t => t.StageName == GameManager.Instance.PlayerInfo.Stage);

        battleRoundManager.Init(this, stage, status);
        battleBlockManager.InitBlock(this, status, stage);
        battleUIManager.InitUI(this);
        battleUIManager.ShowRoundAndKilled(status.CurrentStageRound, status.CurrentStageKill);
        battleControllerManager.Init(this);
        battleCombatManager.InitContinue(this);
        battleEventManager.Init(this);
        battleSpeechManager.Init(this, stage);
        // A failure while loading level effects is only logged, so the resume continues and the
        // level and experience UI below is still restored.
        try
        {
            playerLevelManager.Init(this);
        }
        catch
        {
            Debug.LogError("load level skill error");
        }
        battleUIManager.LvUp(GameManager.Instance.PlayerInfo.LvStatus.Lv);
        battleUIManager.SetExpBar(GameManager.Instance.PlayerInfo.LvStatus.Lv, GameManager.Instance.PlayerInfo.LvStatus.Exp);
    }

    #endregion init game

    /// <summary>
    /// 是否可以暂停（只有拖动之前是可以，拖动了就不允许了）
    /// </summary>
    /// <returns></returns>
    public bool CanPause()
    {
        // Pausing is allowed only while the turn waits for the player in PlayerLink and no drag
        // has begun.
        if (CurrentStep == Step.PlayerLink && !isLinking)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 在能够暂停的时候，暂停游戏 pause ，还原游戏
    /// </summary>
    /// <param name="pause"></param>
    public void SetPause(bool pause)
    {
        // Unpausing always returns to PlayerLink, the only step CanPause allows a pause from.
        if (pause)
        {
            CurrentStep = Step.Pause;
        }
        else
        {
            CurrentStep = Step.PlayerLink;
        }
    }

    void BattleControllerManager_OnBlockStayOver(BaseBlock block)
    {
    }

    /// <summary>
    /// 连线结束
    /// </summary>
    /// <param name="block"></param>
    private void BattleControllerManager_OnLinkOver(BaseBlock block)
    {
        // Clearing here drops any pending names before LinkOver decides the outcome. A result of 1
        // advances the turn, 2 starts the event block it reports, and any other value leaves the
        // turn in PlayerLink for another drag.
        StepSubList.Clear();
        EventBaseBlock eventbase = null;
        int result = battleBlockManager.LinkOver(out eventbase);
        // From PlayerLink the table has no BlockSet, so this goes straight to LinkActive (or to
        // Result if the area is already won).
        if (result == 1)
        {
            NextStep();
        }
        else if (result == 2)
        {
            // The event manager's name is the only pending entry, so its FinishEvent call empties
            // the list. That resumes NextStep from the step saved before the event, normally
            // PlayerLink to LinkActive.
            StepSubList.Add(battleEventManager.ManagerName);
            StartEvent(eventbase);
        }
        if (OnLinkOver != null)
        {
            OnLinkOver(block);
        }
        battleUIManager.LinkOver();
        battleUIManager.HideActiveResult();
        // Reset last, so pausing stays blocked until all link-over handling, including any step
        // change, has run.
        this.isLinking = false;
    }

    private void BattleControllerManager_OnLinkStart(BaseBlock block)
    {

        startLink(block);
    }

    /// <summary>
    /// Starts a new drag from the given block. The combat preview is reset before the block manager
    /// checks the start, and the link highlight is drawn only if the start was accepted.
    /// </summary>
    private void startLink(BaseBlock block)
    {
        // 开始移动
        this.isLinking = true;
        activeTestResult = battleCombatManager.InitActiveTest();
        bool isStart = battleBlockManager.StartLink(block);
        if (isStart)
        {
            battleUIManager.LinkSet(block);
        }
    }

    /// <summary>
    /// 连线长度变化，一定是移动
    /// </summary>
    /// <param name="block"></param>
    private void BattleControllerManager_OnLinkIncrease(BaseBlock block)
    {
        // againstModel is new on every call and filled by the combat manager, then shown next to
        // the block; addModel and blockType come from LinkIncrease.
        BlockActiveModel againstModel = new BlockActiveModel();
        BlockActiveModel addModel = new BlockActiveModel();
        BlockType blockType = BlockType.None;
        int result = battleBlockManager.LinkIncrease(block, out addModel, out blockType);
        // 1 means the block was added to the link and its values raise the preview.
        if (result == 1)
        {
            // add
            battleCombatManager.ActiveIncreaseTest(ref activeTestResult, ref againstModel, addModel, blockType);
            battleUIManager.LinkSet(block);
            battleUIManager.ShowActiveResult(againstModel, block.transform);
            if (OnLinkChange != null)
            {
                OnLinkChange(block);
            }
        }
        else if (result == -1)
        {
            // desc
            battleCombatManager.ActiveDescTest(ref activeTestResult, ref againstModel, addModel, blockType);
            // -1 means the link was shortened back to this block and the removed values are taken
            // off the preview.
            battleUIManager.LinkUnset(block);
            battleUIManager.ShowActiveResult(againstModel, block.transform);
            if (OnLinkChange != null)
            {
                OnLinkChange(block);
            }
        }
        else if (result == -2)
        {
            // reset
            battleUIManager.LinkOver();
            battleUIManager.HideActiveResult();
            // -2 means the link is restarted from this block: the UI is cleared first, then
            // startLink rebuilds the preview from scratch. Other results change nothing.
            startLink(block);
            if (OnLinkChange != null)
            {
                OnLinkChange(block);
            }
        }
    }


    /// <summary>
    /// 显示block详细信息开始
    /// </summary>
    /// <param name="block"></param>
    void BattleControllerManager_OnBlockStay(BaseBlock block)
    {
        // 当在 playerlink 的时候查看,才进入 pause 状态
        if (!CanPause()) { return; }
        // Entering Pause here is what makes CanPause refuse further drags and block views until
        // the UI reports the view closed.
        SetPause(true);
        battleBlockManager.BlockStay(block);
        battleUIManager.BlockShow(block);
    }

    private void BattleUIManager_OnShowBlockOver(BattleUIManager sender)
    {
        // 查看结束
        SetPause(false);
    }

    #region step

    // step

    public Step PrevStep { get; private set; }
    public Step CurrentStep { get; private set; }

    /// <summary>
    /// Resulting cycle, with B marking an inserted BlockSet: PlayerLink, LinkActive, B, BlockReady,
    /// B, BlockRunning, B, PlayerReady, B, PlayerLink. Only PlayerLink skips BlockSet.
    /// </summary>
    void InitStep()
    {
        StepList.Add(Step.PlayerReady, new StepModel(Step.PlayerReady, Step.PlayerLink));
        StepList.Add(Step.PlayerLink, new StepModel(Step.PlayerLink, Step.LinkActive, false));
        StepList.Add(Step.LinkActive, new StepModel(Step.LinkActive, Step.BlockReady));
        StepList.Add(Step.BlockReady, new StepModel(Step.BlockReady, Step.BlockRunning));
        StepList.Add(Step.BlockRunning, new StepModel(Step.BlockRunning, Step.PlayerReady));

        // PrevStep starts as PlayerReady, so an early read already holds a value that exists in
        // StepList.
        PrevStep = Step.PlayerReady;
        CurrentStep = Step.StageReady;
    }

    /// <summary>
    /// Advances the turn by one step and starts its work. It runs when all sub-managers finish,
    /// after a step-over delay, after a level-up, after an event, and directly at link-over.
    /// </summary>
    void NextStep()
    {

        // Once a win or loss has set Result, any late completion report or level-up callback
        // leaves the step unchanged.
        if (CurrentStep == Step.Result)
        {
            return;
        }
        //判断区域时候通关了
        if (battleRoundManager.CurrentArea.CheckStageWin())
        {
            //判断是否游戏通关了
            CurrentStep = Step.Result;
            // The area-win check comes first on every call, so clearing the area wins even when
            // the player's HP is at zero in the same call.
            StartCoroutine(WinStage());
            return;
        }else if (CurrentStep == Step.PlayerReady && GameManager.Instance.PlayerInfo.CurrentHp <=0)
        {
            // Lose
            CurrentStep = Step.Result;
            // The HP check runs only when leaving PlayerReady, that is, after the enemy phase has
            // reported back; HP at zero or below loses with the death animation.
            StartCoroutine(Losegame(true));
            return;
        }
        // 判断是否升级 -> 因为要移除掉升级的方块
        else if (CurrentStep == Step.LinkActive) {
            
            // Checked when LinkActive completes, before its BlockSet starts. LvUp adds a single
            // level and returns without advancing. When LevelUpOver calls NextStep again the check
            // repeats, so a jump of two levels goes through two level-up rounds before BlockSet.
            int lv = CheckLv();
            if (lv > GameManager.Instance.PlayerInfo.LvStatus.Lv) {
                LvUp();
                return;
            }
        }

        // StageReady has no table entry and goes straight to PlayerLink without touching PrevStep.
        if (CurrentStep == Step.StageReady)
        {
            CurrentStep = Step.PlayerLink;
        }
        else if (CurrentStep != Step.BlockSet)
        {
            // PrevStep records the step being left. It is not updated when leaving BlockSet, so it
            // keeps naming the step that requested the BlockSet.
            StepModel currentsm = StepList[CurrentStep];
            PrevStep = CurrentStep;
            if (currentsm.NeedBlockSet)
            {
                CurrentStep = Step.BlockSet;
            }
            else
            {
                CurrentStep = currentsm.NextStep;
            }
        }
        else
        {
            // Leaving BlockSet continues with the successor of the step that requested it, for
            // example PrevStep BlockReady gives BlockRunning.
            StepModel prevsm = StepList[PrevStep];
            CurrentStep = prevsm.NextStep;
            if (CurrentStep == Step.BlockRunning)
            {
                // The round counter advances once per cycle, on entering BlockRunning, and the
                // round and kill display is refreshed with it.
                battleRoundManager.NextRound();
                battleUIManager.ShowRoundAndKilled(battleRoundManager.Round, battleRoundManager.Kill);
            }
        }
        StepEvent(CurrentStep, PrevStep);
    }

    /// <summary>
    /// Starts the work of the new step and records which managers must report back. PlayerLink adds
    /// no names, so the turn waits for player input rather than for FinishSubStep.
    /// </summary>
    void StepEvent(Step CurrentStep, Step PrevStep)
    {
        battleUIManager.SetConfigButtonStatus();

        StepSubList.Clear();
        if (CurrentStep == Step.LinkActive)
        {
            StepSubList.Add(battleBlockManager.ManagerName);
            battleBlockManager.StartLinkActive();
        }
        else if (CurrentStep == Step.BlockSet)
        {
            StepSubList.Add(battleBlockManager.ManagerName);
            StartCoroutine(battleBlockManager.StartSetBlock());
        } else if (CurrentStep == Step.BlockReady)
        {
            // BlockReady waits for two reports; both managers must call FinishSubStep, in either
            // order, before the turn advances.
            StepSubList.Add(battleBlockManager.ManagerName);
            StepSubList.Add(battleCombatManager.ManagerName);
            battleBlockManager.BlockReady();
            battleCombatManager.BlockReady();
        }
        else if (CurrentStep == Step.BlockRunning)
        {
            StepSubList.Add(battleBlockManager.ManagerName);
            battleBlockManager.BlockRunning();
        }else if (CurrentStep == Step.PlayerReady)
        {
            StepSubList.Add(battleCombatManager.ManagerName);
            battleCombatManager.PlayerReady();
        }
    }

    /// <summary>
    /// 从子类里找到完成步骤的并去掉
    /// </summary>
    /// <param name="subname"></param>
    public void FinishSubStep(string subname)
    {
        // Unknown or already removed names are ignored, so a repeated report cannot advance the
        // turn twice. Remove takes out only one copy if a name is listed twice.
        if (StepSubList.Contains(subname))
        {
            StepSubList.Remove(subname);
            if (StepSubList.Count == 0)
            {
                // When the round manager has a step-over event for this step, the advance is
                // deferred by the seconds that event returns.
                if (!battleRoundManager.CheckStepOverEvent(CurrentStep))
                {
                    NextStep();
                }
                else
                {
                    StartCoroutine(waitStepOverEvent());
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// The delay comes from StepOverEvent for the current step; NextStep then runs after that many
    /// seconds.
    /// </summary>
    IEnumerator waitStepOverEvent()
    {
        float time = battleRoundManager.StepOverEvent(CurrentStep);
        yield return new WaitForSeconds(time);
        NextStep();

    }

    public List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {

        return battleRoundManager.GetEnemyPrefabs(emptyslot, currentLiveEnemy);
    }

    public void KillEnemy(EnemyBaseBlock enemy)
    {
        // Counts the kill in the round manager and redraws the stage round and kill totals.
        battleRoundManager.AddEnemyKill(enemy);
        battleUIManager.ShowRoundAndKilled(battleRoundManager.Round, battleRoundManager.Kill);
    }

    public void BornEnemy(BaseBlock enemy)
    {
        // boss
        if ((enemy as EnemyBaseBlock).Enemyquality == EnemyQuality.Boss)
        {
            // A boss spawn switches to boss music, but only if an object tagged MainBack exists;
            // the spawn is counted either way.
            GameObject mainBack = GameObject.FindGameObjectWithTag("MainBack");
            if (mainBack != null)
            {
                MainBackManager mbm = mainBack.GetComponent<MainBackManager>();
                mbm.PlayBossMusic();
            }
        }
        battleRoundManager.AddEnemyBorn(enemy);
    }

    /// <summary>
    /// Shows the boss HP bar and subscribes to the boss's death event.
    /// </summary>
    public void RegisterBoss(EnemyBaseBlock block)
    {
        ShowBossHP(block);
        block.OnDead += Block_OnDead;
    }

    private void Block_OnDead(EnemyBaseBlock sender)
    {
        HasWin = true;
    }

    public BaseBlock SetSingleBlock(BaseBlock prefab, Vector2 pos, int upgrade)
    {
        return battleBlockManager.SetSingleBlock(prefab, pos, upgrade);
    }

    public EnemyBaseBlock SetSingleEnemy(EnemyBaseBlock prefab, Vector2 pos)
    {
        return battleBlockManager.SetSingleEnemy(prefab, pos);
    }

    public float PlayerActiveBuffBeforeMove(IEnumerable<PlayerBuff> buffs, out bool isBreakMove)
    {
        return battleCombatManager.PlayerActiveBuffBeforeMove(buffs, out isBreakMove);
    }

    public void InitActive()
    {
        battleCombatManager.InitActive();
    }

    public bool ActiveBlock(BaseBlock block)
    {
        return battleCombatManager.Active(block);
    }

    /// <summary>
    /// ImageExp 中对应的Lv1 Lv2 Lv3 与 Block的gettype qulaity 对应 
    /// </summary>
    public void CheckExp(int activeIndex, int exp)
    {
        // Experience is added only when activeIndex reaches the player's GetExpMin and the current
        // total is below the last value in LevelManager.Exp. The cap is checked before adding, so
        // with a cap of 100, Exp 95 plus 10 becomes 105 and later calls add nothing.
        if (activeIndex >= GameManager.Instance.PlayerInfo.LvStatus.GetExpMin && GameManager.Instance.PlayerInfo.LvStatus.Exp < LevelManager.Exp[LevelManager.Exp.Length -1]) {
            GameManager.Instance.PlayerInfo.LvStatus.Exp +=  exp;
            battleUIManager.AddExp(exp);
            battleUIManager.SetExpBar(GameManager.Instance.PlayerInfo.LvStatus.Lv, GameManager.Instance.PlayerInfo.LvStatus.Exp);
        }
    }

    /// <summary>
    /// Level implied by the current experience total, compared by NextStep against the stored
    /// level.
    /// </summary>
    public int CheckLv() {
        int lv = LevelManager.CheckLevel(GameManager.Instance.PlayerInfo.LvStatus.Exp);
        return lv;
    }
    /// <summary>
    /// Raises the stored level by exactly one and updates the level display, the level-up choice
    /// and the experience bar.
    /// </summary>
    public void LvUp()
    {
        GameManager.Instance.PlayerInfo.LvStatus.Lv++;
        battleUIManager.LvUp(GameManager.Instance.PlayerInfo.LvStatus.Lv);
        playerLevelManager.ShowLvUp(GameManager.Instance.PlayerInfo.LvStatus.Lv);        
        battleUIManager.SetExpBar(GameManager.Instance.PlayerInfo.LvStatus.Lv , GameManager.Instance.PlayerInfo.LvStatus.Exp);
    }

    /// <summary>
    /// Resumes the turn paused by NextStep when it called LvUp; the level check runs again inside
    /// NextStep.
    /// </summary>
    public void LevelUpOver()
    {
        NextStep();
    }

    /// <summary>
    /// 显示额外的coin
    /// </summary>
    /// <param name="coin"></param>
    public void ShowExtraCoin(BaseBlock coin)
    {
        battleUIManager.ShowExtraCoin(coin);
    }

    public void ShowHealOnShield()
    {
        battleUIManager.ShowHealOnShield();
    }

    public void ShowCleansing()
    {
        battleUIManager.ShowCleansing();
    }

    public void ShowDamage(BaseBlock Origin, BaseBlock Target, WoundResultType resultType, int damage)
    {
        battleUIManager.ShowDamage(Origin, Target, resultType, damage);
    }

    public void ShowShockText(string text, ForceType forceType, float xpos)
    {
        battleUIManager.ShowShockText(text, forceType, xpos);
    }

    // 在attack的时候显示
    private void ShowBossHP(EnemyBaseBlock block)
    {
        battleUIManager.ShowBossHP(block);
    }

    public void ShowDodge(EnemyBaseBlock enemy)
    {
        battleUIManager.ShowDodge(enemy);
    }

    public void ShowResist(BaseBlock block)
    {
        battleUIManager.ShowResist(block);
    }

    #region speech

    public void Speech(string content, BaseBlock block, SpeechBubbleManager.BubbleChangeType closeType = SpeechBubbleManager.BubbleChangeType.Click, float autoCloseTime = 0)
    {
        battleSpeechManager.Speech(content, block, closeType, autoCloseTime);
    }

    #endregion
    #region attack

    public IEnumerator PlayerAttack(EnemyBaseBlock enemy)
    {
        yield return StartCoroutine(battleCombatManager.PlayerAttack(enemy));
    }

    public IEnumerator EnemyAttack(EnemyBaseBlock enemy, int currentAP)
    {
        yield return StartCoroutine(battleCombatManager.EnemyAttack(enemy, currentAP));
    }

    #endregion

    #region event
    /// <summary>
    /// 从event池取出事件，如果event用完，返回0
    /// </summary>
    /// <returns></returns>
    public EventOption GetEventPrefab()
    {
        return battleRoundManager.GetEventPrefab();
    }

    /// <summary>
    /// subname 与manager 里的 name一致
    /// </summary>
    /// <param name="subname"></param>
    public void FinishEvent(string subname)
    {
        this.CurrentStep = this.beforeEventStep;
        FinishSubStep(subname);
    }

    public void StartEvent(EventBaseBlock eventblock)
    {
        // The current step is saved and replaced by EventRunning, so link and pause logic stay
        // inactive until FinishEvent restores it.
        this.beforeEventStep = CurrentStep;
        CurrentStep = Step.EventRunning;
        // Dispatch on the block's event type; a type not listed here only switches to
        // EventRunning.
        if (eventblock.Eventtype == EventType.BlockReward)
        {
            RewardChestManager reward = eventblock as RewardChestManager;
            StartRewardEvent(eventblock.Quality);
        }
        else if (eventblock.Eventtype == EventType.Bonfire)
        {
            StartBonfireEvent(eventblock);
        }else if (eventblock.Eventtype == EventType.Blacksmith)
        {
            StartUpgrade();
        }else if (eventblock.Eventtype == EventType.WishingFountain)
        {
            StartWishingFountion();
        }else if (eventblock.Eventtype == EventType.TrainningDummy)
        {
            StartTraningDummy();
        }
    }

    public void StartRewardEvent(BlockQuality quality)
    {
        battleEventManager.StartRewardEvent(quality);
    }

    /// <summary>
    /// 需要保存game status
    /// </summary>
    /// <param name="block"></param>
    public void StartBonfireEvent(EventBaseBlock block)
    {
        // The bonfire is also the save point: the game status is written as soon as the bonfire
        // event begins.
        battleEventManager.StartBonfire(0);
        SaveGameStatusInBonefire(block, battleBlockManager.CurrentPlayer);
    }

    public float FinishBonfireEvent()
    {
        return 0;
    }

    public void StartUpgrade()
    {
        battleEventManager.StartUpgrade();
    }

    public void StartWishingFountion()
    {
        battleEventManager.StartWishingFountion();
    }

    public void StartTraningDummy()
    {
        battleEventManager.StartTrainingDummy();
    }

    public void AddEvent(BaseBlock eventOne)
    {
        battleRoundManager.AddEvent(eventOne);
    }

    public void AddNecessaryEvent(EventBaseBlock eventPrefab, BlockQuality quality)
    {
        battleRoundManager.AddNecessaryEvent(eventPrefab, quality);
    }

    /// <summary>
    /// AreaKill AreaEliteKill AreaEnemyBorn 一定是最近区域打开的时候保存的
    /// </summary>
    private void SaveGameStatusInBonefire(BaseBlock bonfire, BaseBlock player)
    {
        // 保存 gamestatus options done
        // 锁状态
        UserData.SaveGameStatus(
            new GameStatusModel()
            {
                BonfirePos = bonfire.BattlePos,
                PlayerPos = player.BattlePos,
                CurrentStageArea = battleRoundManager.CurrentAreaIndex,
                CurrentAreaEnemyBorn = battleRoundManager.CurrentAreaEnemyBorn,
                CurrentAreaKill = battleRoundManager.CurrentAreaKill,
                CurrentAreaRound = battleRoundManager.CurrentAreaRound,
                CurrentStageKill = battleRoundManager.Kill,
                CurrentStageEliteKill = battleRoundManager.EliteKill,
                CurrentStageRound = battleRoundManager.Round,
                CurrentAreaEvent = battleRoundManager.CurrentAreaEventBorn
            }
            );
        // player info
        GameManager.Instance.PlayerInfo.HasSaved = true;
        // HasSaved together with HasRunningGame is the pair Awake checks to resume from this
        // status on the next load.
        UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
        GameManager.Instance.UserInfo.HasRunningGame = true;
        UserData.SaveUserInfo(GameManager.Instance.UserInfo);
    }

    /// <summary>
    /// Writes a default status with both positions at zero over the bonfire save.
    /// </summary>
    private void ResetGameStatus()
    { 
        //reset
        GameStatusModel g = new GameStatusModel();
        g.PlayerPos = g.BonfirePos = Vector2.zero;
        UserData.SaveGameStatus(g);
    }

    /// <summary>
    /// 当结果是 win的时候，game status = null，当lose的时候game status = null  player info 重置  has save false
    /// 注意，一定要记忆nextstage
    /// </summary>
    public void SaveResult(bool isWin)
    {             
        // Three outcomes. A win with a next stage keeps the run and moves it to that stage. The
        // final win and a loss both end the run and store fresh player info with Stage None.
        if (isWin)
        {
            Debug.LogWarning("save start");
            StageText nextStage = GameManager.Instance.GetNextStage(GameManager.Instance.PlayerInfo.Stage);
            Debug.LogWarning("save 0");
            // No next stage means the last stage is cleared, so the run is closed just as on a
            // loss.
            if (nextStage == StageText.None)
            {
                Debug.LogWarning("save no next");
                GameManager.Instance.UserInfo.HasRunningGame = false;
                UserData.SaveUserInfo(GameManager.Instance.UserInfo);
                GameManager.Instance.PlayerInfo = new PlayerInfoModel();
                GameManager.Instance.PlayerInfo.Stage = StageText.None;
                UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
            }
            else
            {
                Debug.LogWarning("save 1");
                // Stage totals are added to the run totals before Stage is overwritten, and the
                // boss count grows by one per cleared stage.
                GameManager.Instance.PlayerInfo.TotalKill += battleRoundManager.Kill;
                GameManager.Instance.PlayerInfo.TotalEliteKill += battleRoundManager.EliteKill;
                GameManager.Instance.PlayerInfo.BossKill ++;
                GameManager.Instance.PlayerInfo.TotalRound += battleRoundManager.Round;
                Debug.LogWarning("save 2");
                // set user info
                GameManager.Instance.UserInfo.HasRunningGame = true;
                UserData.SaveUserInfo(GameManager.Instance.UserInfo);
                Debug.LogWarning("save 3");

                GameManager.Instance.PlayerInfo.Stage = nextStage;
                GameManager.Instance.PlayerInfo.HasSaved = true;
                UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
                Debug.LogWarning("save 4");
                // reset game status:
                ResetGameStatus();
                Debug.LogWarning("save 5");
            }
        }
        else
        {
            // Stage None makes the next Awake fall back to the default stage.
            GameManager.Instance.UserInfo.HasRunningGame = false;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            // player info reset
            GameManager.Instance.PlayerInfo = new PlayerInfoModel();
            GameManager.Instance.PlayerInfo.Stage = StageText.None;
            UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
        }
    }

    /// <summary>
    /// Ends the run like a loss, and also records HasLearned in the user info.
    /// </summary>
    public void SaveFinish() {
        GameManager.Instance.UserInfo.HasRunningGame = false;
        GameManager.Instance.UserInfo.HasLearned = true;
        UserData.SaveUserInfo(GameManager.Instance.UserInfo);
        GameManager.Instance.PlayerInfo = new PlayerInfoModel();
        GameManager.Instance.PlayerInfo.Stage = StageText.None;
        UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
    }

    /// <summary>
    /// The player is reset and the battle objects are destroyed at once; the scene change waits for
    /// QuitJump.
    /// </summary>
    public void QuitGame(BattleConfigScript config)
    {
        GameManager.Instance.PlayerInfo.ResetPlayer();
        destroyEverything();
        StartCoroutine(QuitJump(config));
    }

    /// <summary>
    /// After one second the config panel is scaled to zero height over 0.1 s, and the main menu
    /// loads once that animation has had time to finish.
    /// </summary>
    IEnumerator QuitJump(BattleConfigScript config)
    {
        yield return new WaitForSeconds(1f);
        LeanTween.scaleY(config.gameObject, 0, 0.1f);
        yield return new WaitForSeconds(0.1f);
        SceneHelper.SceneLoadAsync(SceneHelper.SCENE_MainMenu);
    }

    /// <summary>
    /// 那么在这里需要把 gamestatus也reset掉
    /// </summary>
    public void AbandonGame()
    {
        // Result is set first so no pending completion can advance the turn during the lose
        // sequence.
        CurrentStep = Step.Result;
        GameManager.Instance.PlayerInfo.ResetPlayer();
        StartCoroutine(Losegame(false));
    }


    /// <summary>
    /// Lose sequence: the optional death animation finishes first, then the result panel and lose
    /// music appear, and the battle objects are destroyed one second later.
    /// </summary>
    IEnumerator Losegame(bool needPlayerDead)
    {
        if (needPlayerDead)
        {
            yield return StartCoroutine(battleBlockManager.CurrentPlayer.PlayerDead());
        }


        // Result is a prefab field; this makes a new instance and initialises it as a loss.
        BattleResultManager result = Instantiate(Result).GetComponent<BattleResultManager>();
        result.Init(false, this);
        // effect: 
        if (GameObject.FindGameObjectWithTag("MainBack") != null)
        {
            MainBackManager mbm = GameObject.FindGameObjectWithTag("MainBack").GetComponent<MainBackManager>();
            mbm.PlayLoseMusic();
        }

        StartCoroutine(destroyUI());
    }

    /// <summary>
    /// Runs after NextStep sets Result on an area win. The full-game check decides between the
    /// final result panel and a win reward that leads to the next stage.
    /// </summary>
    IEnumerator WinStage()
    {
        Debug.LogWarning("win stage start");
        yield return new WaitForSeconds(0.01f);

        if (battleRoundManager.CurrentArea.CheckGameWin())
        {
            StartCoroutine(Wingame());
        }
        else
        {
            // The reward close handler is attached before WinReward starts, so the close event is
            // caught even if it fires immediately.
            battleEventManager.OnWinRewardClose += BattleEventManager_OnWinRewardClose;
            battleEventManager.WinReward();
        }
        // win effect
        yield return new WaitForSeconds(0.1f);
        // Both branches reset the player and schedule destruction of the battle objects, about
        // 0.11 s after the start plus one more second.
        GameManager.Instance.PlayerInfo.ResetPlayer();
        StartCoroutine(destroyUI());
    }

    private void BattleEventManager_OnWinRewardClose()
    {
        // The handler detaches itself, so a second close cannot save twice or load the scene
        // twice.
        battleEventManager.OnWinRewardClose -= BattleEventManager_OnWinRewardClose;
        StartCoroutine(nextStage());
    }

    /// <summary>
    /// Saves the stage win, which moves the run to the next stage, then loads the battle loading
    /// scene synchronously.
    /// </summary>
    IEnumerator nextStage()
    {
        Debug.LogWarning("win stage step 6");
        yield return new WaitForSeconds(0.1f);
        Debug.LogWarning("win stage step 7");
        SaveResult(true);
        Debug.LogWarning("win stage step 8");
        SceneHelper.SceneLoad(SceneHelper.SCENE_LoadBattle);
        Debug.LogWarning("win stage step 9");
    }

    /// <summary>
    /// Shows the result panel as a win and plays the win music if an object tagged MainBack exists;
    /// it does not save.
    /// </summary>
    IEnumerator Wingame()
    {
        yield return new WaitForSeconds(0.01f);
        BattleResultManager result = Instantiate(Result).GetComponent<BattleResultManager>();
        result.Init(true, this);
        // back effect: 
        if (GameObject.FindGameObjectWithTag("MainBack") != null)
        {
            MainBackManager mbm = GameObject.FindGameObjectWithTag("MainBack").GetComponent<MainBackManager>();
            mbm.PlayWinMusic();
        }
    }

    /// <summary>
    /// Destroys the battle objects after one second, leaving time for result or win effects to
    /// appear first.
    /// </summary>
    IEnumerator destroyUI()
    {
        yield return new WaitForSeconds(1f);       

        destroyEverything();
    }

    /// <summary>
    /// Tears down the UI, the blocks and the speech bubbles through their managers.
    /// </summary>
    void destroyEverything()
    {
        battleUIManager.DestroyEverything();
        battleBlockManager.DestoryEverything();
        battleSpeechManager.DestroyEverything();
    }

    #endregion

    /// <summary>
    /// Saves the finished state first, starts the delayed teardown, and loads the main menu after
    /// one second, at the same time the teardown fires.
    /// </summary>
    public IEnumerator FinishLearning() {
        SaveFinish();
        StartCoroutine(destroyUI());
        yield return new WaitForSeconds(1f);
        SceneHelper.SceneLoadAsync(SceneHelper.SCENE_MainMenu);

    }

    /// <summary>
    /// Adds the block IDs from all three quality lists to the class's collection without
    /// duplicates. Only Dwarf is handled; for other classes nothing is added, but the collection is
    /// still saved.
    /// </summary>
    public void SetBlockCollection(List<PlayerOwnedBlock> normalList, List<PlayerOwnedBlock> rareList, List<PlayerOwnedBlock> epicList, PlayerClass playerClass)
    {
        switch (playerClass)
        {
            case PlayerClass.Dwarf:
                foreach (PlayerOwnedBlock block in normalList)
                {
                    if (!GameManager.Instance.Collection.DwarfBlockList.Contains(block.BlockID))
                    {
                        GameManager.Instance.Collection.DwarfBlockList.Add(block.BlockID);
                    }
                }
                foreach (PlayerOwnedBlock block in rareList)
                {
                    if (!GameManager.Instance.Collection.DwarfBlockList.Contains(block.BlockID))
                    {
                        GameManager.Instance.Collection.DwarfBlockList.Add(block.BlockID);
                    }
                }
                foreach (PlayerOwnedBlock block in epicList)
                {
                    if (!GameManager.Instance.Collection.DwarfBlockList.Contains(block.BlockID))
                    {
                        GameManager.Instance.Collection.DwarfBlockList.Add(block.BlockID);
                    }
                }
                break;
            default:
                break;
        }
        UserData.SaveCollection(GameManager.Instance.Collection);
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
