/*
 * Runs a scripted tutorial area. The battle manager first asks CheckStepOverEvent whether a step
 * needs an event, and that method picks a tip stage in tipOrder. StepOverEvent then starts the
 * matching speech coroutine and returns a number. The coroutines swap every non-empty, non-player
 * block to the type being taught (coin, shield, attack, health) and show repeating example paths
 * from the player, built by setPath. The battleManager field is cached on the first
 * CheckStepOverEvent call and every later helper reads it, so that call must come first. The last
 * stage hands control to BattleManager.FinishLearning.
 */
using Assets.Script.Block;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using Assets.Scripts.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public class LearnAreaManager : SingleAreaStorage
{

    /// <summary>
    /// Template cloned by showExample and showAttackExample each time a new example line is drawn.
    /// </summary>
    [SerializeField]
    private TipLineManager tipPrefab;

    /// <summary>
    /// Placed by setEnemy at the end of the attack example path. It is the only enemy this class
    /// places, since GetEnemyPrefabs returns null.
    /// </summary>
    [SerializeField]
    private EnemyBaseBlock enemyPrefab;



    /// <summary>
    /// Block IDs passed to BlockHelper.GetBlockPrefabByID; each is also handed to
    /// PlayerInfo.ChangeLearnBlock when its lesson starts, coin already in Init.
    /// </summary>
    [SerializeField]
    public string CoinPrefabID;

    [SerializeField]
    public string ShieldPrefabID; 

    [SerializeField]
    public string AttackPrefabID;

    [SerializeField]
    public string HealthPrefabID;
    /// <summary>
    /// Most recent example line; Update destroys it on a touch and clears this reference.
    /// </summary>
    private TipLineManager tipInstance;
    /// <summary>
    /// Cached from the first CheckStepOverEvent call; changeShield, changeAttack, changeHealth,
    /// setBlock, setEnemy and setPath all read it, so none of them may run before that call.
    /// </summary>
    private BattleManager battleManager;
    /// <summary>
    /// False until the first CheckStepOverEvent call, which uses it to force the opening tip
    /// (tipOrder 0) whatever the step.
    /// </summary>
    private bool hasTip;
    /// <summary>
    /// Tip stage chosen by CheckStepOverEvent and read by StepOverEvent: 0 to 4 follow the area
    /// round, 5 repeats while an enemy block is left, and 6 upward count up by one per BlockReady
    /// step.
    /// </summary>
    private int tipOrder;

    /// <summary>
    /// Set when the final health stage (tipOrder 7) starts.
    /// </summary>
    private bool learningFinish;


    /// <summary>
    /// Path for the attack example. setPath fills it in speechShieldToAttack, then setEnemy swaps
    /// its last block for the spawned enemy, so the drawn line runs from the player to that enemy.
    /// </summary>
    List<BaseBlock> attackPath = new List<BaseBlock>();

    public int RoundLimit = 999;
    /// <summary>
    /// Starts the area with coin as the learned block and removes half the player's current HP,
    /// truncated by the int cast: with CurrentHp 15, 15 * 0.5 = 7.5 becomes 7, so AddCombatHp
    /// receives -7.
    /// </summary>
    public override void Init(int rounds, int kills, int currentAreaRounds = 0, int currentAreaKills = 0, int currentAreaBorns = 0, int currentAreaEvents = 0)
    {
        base.Init(rounds, kills, currentAreaRounds, currentAreaKills, currentAreaBorns, currentAreaEvents);

        GameManager.Instance.PlayerInfo.ChangeLearnBlock(new string[] { CoinPrefabID });



        GameManager.Instance.PlayerInfo.AddCombatHp(-(int)(GameManager.Instance.PlayerInfo.CurrentHp * 0.5f), new Assets.Script.Data.Model.AnimationConfig());



    }

    /// <summary>
    /// Always false, so the area never ends through this check; the tutorial ends through
    /// FinishLearning, started in speechHealth1.
    /// </summary>
    public override bool CheckAreaOver()
    {
        return false;
    }


    public override bool CheckStepOverEvent(BattleManager.Step step, BattleManager _battleManager)
    {
        if (battleManager == null)
            battleManager = _battleManager;

        // The very first call returns true at any step with tipOrder 0, which makes StepOverEvent
        // play the coin introduction.
        if (!hasTip)
        {
            hasTip = true;
            tipOrder = 0;
            return true;
        }

        // After the first call only BlockReady steps trigger tips, and every BlockReady step
        // returns true.
        if (step == BattleManager.Step.BlockReady)
        {
            // Rounds up to 4 map straight onto stages: round 2, for instance, sets tipOrder 2 and
            // plays the coin-to-shield change.
            if (CurrentAreaRounds <= 4)
            {
                tipOrder = CurrentAreaRounds;
                Debug.Log("tiporder:" + tipOrder);
                return true;
            }
            else if (tipOrder <= 5)
            {
                var enemy = battleManager.Blocks.Find(t => t.MainType == BlockType.Enemy);
                if (enemy == null)
                {
                    tipOrder = 6;
                    Debug.Log("tiporder:" + tipOrder);
                    return true;

                }
                else
                {
                    tipOrder = 5;
                    Debug.Log("tiporder:" + tipOrder);
                    return true;
                }
            }
            else
            {
                // From 6 on each BlockReady step adds one: 7 plays the final health lines, then 8,
                // 9 and beyond reach StepOverEvent's default.
                tipOrder++;
                Debug.Log("tiporder:" + tipOrder);
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// For most stages the returned number equals the coroutine's summed WaitForSeconds: speechCoin
    /// waits 3 + 3 + 3 + 1 = 10 and 10 is returned, and speechShieldToAttack waits 1 + 1 + 1 + 3*5
    /// + 1 = 19.
    /// </summary>
    public override float StepOverEvent(BattleManager.Step step, BattleManager battleManager)
    {
        if (tipOrder == 0)
        {
            StartCoroutine(speechCoin(step, battleManager));
            return 10;
        }
        else if (tipOrder == 1)
        {
            StartCoroutine(speechCoin1(step, battleManager));
            return 1;
        }
        else if (tipOrder == 2)
        {
            StartCoroutine(speechCoinToShield(step, battleManager));
            return 13;
        }
        else if (tipOrder == 3)
        {
            StartCoroutine(speechShield1(step, battleManager));
            return 1;
        }
        else if (tipOrder == 4)
        {
            StartCoroutine(speechShieldToAttack(step, battleManager));
            return 19;
        }
        else if (tipOrder == 5)
        {
            StartCoroutine(speechAttack1(step, battleManager));
            return 4;
        }
        else if (tipOrder == 6)
        {
            StartCoroutine(speechAttackToHealth(step, battleManager));
            return 13;
        }
        else if (tipOrder == 7)
        {
            StartCoroutine(speechHealth1(step, battleManager));
            // Set as soon as the final coroutine starts, six seconds before it calls
            // FinishLearning.
            learningFinish = true;
            return 6;
        }
        else if (tipOrder == 99)
        {
            return 3;
        }
        // Stages with no case, such as 8 and above, start nothing and return 0.
        return 0; 
    }

    /// <summary>
    /// Three bubbles 3 s apart using Auto with 2f, a fourth using AutoAndClick with 5f, then the
    /// first example path.
    /// </summary>
    IEnumerator speechCoin(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.TipCoin0), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.TipCoin1), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.TipCoin2), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.TipCoin3), battleManager.Player, SpeechBubbleManager.BubbleChangeType.AutoAndClick, 5f);
        yield return new WaitForSeconds(1);
        showExample();
    }
    IEnumerator speechCoin1(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.TipCoin4), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(1);
        showExample();
    }

    /// <summary>
    /// Switches the board to shield between the first two shield lines. The 2 s wait after
    /// changeShield outlasts the longest setBlock delay it schedules (0.3 + 0.3 = 0.6 s).
    /// </summary>
    IEnumerator speechCoinToShield(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.TipCoin5), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.TipShield0), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(1);
        changeShield();
        yield return new WaitForSeconds(2);
        battleManager.Speech(Local.GetTipText(TipText.TipShield1), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.TipShield2), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.TipShield3), battleManager.Player, SpeechBubbleManager.BubbleChangeType.AutoAndClick, 5f);
        yield return new WaitForSeconds(1);
        showExample();
    }
    IEnumerator speechShield1(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.TipShield4), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(1);
        showExample();
    }

    /// <summary>
    /// Order matters here. changeAttack comes first; 1 s later, past its 0.6 s maximum delay,
    /// setPath fills attackPath. setEnemy has to follow, because it takes that path's last block,
    /// and it runs alongside the weapon lines.
    /// </summary>
    IEnumerator speechShieldToAttack(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.TipShield5), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(1);
        changeAttack();
        yield return new WaitForSeconds(1);
        attackPath = setPath();
        StartCoroutine(setEnemy());
        yield return new WaitForSeconds(1);
        battleManager.Speech(Local.GetTipText(TipText.Weapon0), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Weapon1), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Weapon2), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Weapon3), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Weapon4), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Weapon5), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(1);
        showAttackExample();
    }

    IEnumerator speechAttack1(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.Weapon6), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Weapon7), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
    }

    /// <summary>
    /// Same pattern as the shield change: two lines, changeHealth, a 2 s pause, two more lines and
    /// repeating examples.
    /// </summary>
    IEnumerator speechAttackToHealth(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.Weapon8), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Health0), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Health1), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(1);
        changeHealth();
        yield return new WaitForSeconds(2);
        battleManager.Speech(Local.GetTipText(TipText.Health2), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Health3), battleManager.Player, SpeechBubbleManager.BubbleChangeType.AutoAndClick, 5f);
        yield return new WaitForSeconds(1);
        showExample();
    }

    /// <summary>
    /// FinishLearning runs as a coroutine on this component, so it stops if this GameObject is
    /// deactivated or destroyed.
    /// </summary>
    IEnumerator speechHealth1(BattleManager.Step step, BattleManager battleManager)
    {
        battleManager.Speech(Local.GetTipText(TipText.Health4), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        battleManager.Speech(Local.GetTipText(TipText.Health5), battleManager.Player, SpeechBubbleManager.BubbleChangeType.Auto, 2f);
        yield return new WaitForSeconds(3);
        StartCoroutine(battleManager.FinishLearning());
    }
    /// <summary>
    /// Makes shield the learned block, then for each remaining block picks a hide time of 0 to 0.3
    /// s. It schedules setBlock after that plus a further 0.1 to 0.3 s, so the new block lands
    /// after the old one starts hiding: hide 0.2 and show 0.15 place the shield at 0.35 s. Enemy
    /// blocks are swapped too.
    /// </summary>
    void changeShield()
    {
        GameManager.Instance.PlayerInfo.ChangeLearnBlock(new string[] { ShieldPrefabID });
        foreach (var block in battleManager.Blocks)
        {
            // Empty cells and the player keep their place.
            if (block.MainType == BlockType.None || block.MainType == BlockType.Player)
                continue;
            var hidetime = UnityEngine.Random.Range(0, 0.3f);
            var showtime = UnityEngine.Random.Range(0.1f, 0.3f);
            // The position is passed as a Vector2 value before Hide runs, so setBlock still
            // targets the cell the old block occupied.
            StartCoroutine(setBlock(ShieldPrefabID, hidetime + showtime, block.BattlePos));
            block.Hide(hidetime, true, false);
        }

    }
    /// <summary>
    /// Same steps as changeShield with AttackPrefabID.
    /// </summary>
    void changeAttack()
    {
        GameManager.Instance.PlayerInfo.ChangeLearnBlock(new string[] { AttackPrefabID });
        foreach (var block in battleManager.Blocks)
        {
            if (block.MainType == BlockType.None || block.MainType == BlockType.Player)
                continue;
            var hidetime = UnityEngine.Random.Range(0, 0.3f);
            var showtime = UnityEngine.Random.Range(0.1f, 0.3f);
            StartCoroutine(setBlock(AttackPrefabID, hidetime + showtime, block.BattlePos));
            block.Hide(hidetime, true, false);
        }

    }
    /// <summary>
    /// Same steps as changeShield with HealthPrefabID.
    /// </summary>
    void changeHealth()
    {
        GameManager.Instance.PlayerInfo.ChangeLearnBlock(new string[] { HealthPrefabID });
        foreach (var block in battleManager.Blocks)
        {
            if (block.MainType == BlockType.None || block.MainType == BlockType.Player)
                continue;
            var hidetime = UnityEngine.Random.Range(0, 0.3f);
            var showtime = UnityEngine.Random.Range(0.1f, 0.3f);
            StartCoroutine(setBlock(HealthPrefabID, hidetime + showtime, block.BattlePos));
            block.Hide(hidetime, true, false);
        }

    }
    /// <summary>
    /// Waits, loads the prefab for the id with PlayerClass.Dwarf, takes its BaseBlock component and
    /// has battleManager place it at pos with 0 as the last argument.
    /// </summary>
    IEnumerator setBlock(string id, float delay, Vector2 pos)
    {
        yield return new WaitForSeconds(delay);
        var prefab = BlockHelper.GetBlockPrefabByID(id, PlayerClass.Dwarf);
        battleManager.SetSingleBlock((prefab as GameObject).GetComponent<BaseBlock>(), pos, 0);
    }
    /// <summary>
    /// Removes attackPath's last block, hides it and waits 0.1 to 0.6 s in total. It then spawns
    /// enemyPrefab at that position and appends the enemy, so the path again ends there. attackPath
    /// must hold a block; setPath returns at least three.
    /// </summary>
    IEnumerator setEnemy()
    {
        var hidetime = UnityEngine.Random.Range(0, 0.3f);
        var showtime = UnityEngine.Random.Range(0.1f, 0.3f);
        var shield = attackPath.Last();
        attackPath.Remove(shield);
        var pos = shield.BattlePos;
        shield.Hide(hidetime, true, false);
        yield return new WaitForSeconds(hidetime + showtime);
        var enemy = battleManager.SetSingleEnemy(enemyPrefab, pos);
        attackPath.Add(enemy);
    }
    /// <summary>
    /// Each new line subscribes Tip_OnTipOver, which calls this method again, so every finished
    /// line is followed by a fresh random path; only the newest line is kept in tipInstance.
    /// </summary>
    private void showExample()
    {
        var path = setPath();
        var line = Instantiate(tipPrefab);
        line.Init(path);
        line.OnTipOver += Tip_OnTipOver;
        tipInstance = line;

    }
    /// <summary>
    /// Like showExample but always redraws the same attackPath, so each repeated line still ends at
    /// the enemy.
    /// </summary>
    private void showAttackExample()
    {
        var line = Instantiate(tipPrefab);
        line.Init(attackPath);
        line.OnTipOver += Attacktip_OnTipOver;
        tipInstance = line;

    }
    private void Attacktip_OnTipOver(TipLineManager sender)
    {
        showAttackExample();
    }
    private void Tip_OnTipOver(TipLineManager sender)
    {
        showExample();
    }

    /// <summary>
    /// Random walk from the player over non-empty blocks. The target length is Random.Range(3, 6),
    /// an int from 3 to 5. A walk that gets stuck below 3 is thrown away and retried; one stuck at
    /// 3 or more is kept, so a target of 5 stuck at 4 returns 4.
    /// </summary>
    private List<BaseBlock> setPath()
    {
        var blocks = battleManager.Blocks.FindAll(t => t.MainType != BlockType.None);

        List<BaseBlock> path = new List<BaseBlock>();
        path.Add(battleManager.Player);

        var length = UnityEngine.Random.Range(3, 6);
        while (path.Count < length)
        {
            var prev = path[path.Count - 1];
            // Neighbours are blocks whose X and Y each differ by at most 1, diagonals included.
            // path.Contains excludes the player and prev, and ordering by new Guids picks one at
            // random.
            var next = blocks.FindAll(t => Mathf.Abs(t.BattlePosX - prev.BattlePosX) <= 1 && Mathf.Abs(t.BattlePosY - prev.BattlePosY) <= 1 && !path.Contains(t))
                .OrderBy(x => Guid.NewGuid()).FirstOrDefault();
            if (next != null)
            {
                path.Add(next);
            }
            else
                break;
        }

        if (path.Count >= 3)
            return path;
        else
            return setPath();
    }
    /// <summary>
    /// Returns null for any input; the attack lesson's enemy comes from setEnemy instead.
    /// </summary>
    public override List<EnemyBaseBlock> GetEnemyPrefabs(int emptyslot, int currentLiveEnemy)
    {
        return null;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A touch removes the current example line; clearing the reference makes further touches
        // do nothing until a new line exists.
        if (ControlHelper.TouchDown())
        {
            if (tipInstance != null)
            {
                Destroy(tipInstance.gameObject);
                tipInstance = null;
                waitFrame = 0;
            }
        }
    }

    int waitFrame = 0;
}
