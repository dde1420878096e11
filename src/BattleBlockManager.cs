/*
 * Builds and runs the battle board: a grid of blocks that is filled at stage start, refilled after
 * blocks are removed, linked by the player into a chain, and then played out as moves, attacks and
 * pickups. New non-enemy, non-event blocks get a quality (normal, rare or epic) from a 1–100 roll
 * checked against percentage bands from the player info, capped by per-board counts of rare and
 * epic blocks. The methods share the live block list, the current chain, the queue of empty cells
 * to fill and the per-column removal counts. Each phase tells the battle manager it is done by
 * calling FinishSubStep with ManagerName, either at once or after a coroutine or tween has waited
 * out the longest animation. InitBlock must run first, because it stores the battle manager and
 * allocates the removal-count rows that later phases use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Block;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using UnityEngine;

/// <summary>
/// Sits on a scene object. Its block prefabs come from the player info, and every created block is
/// parented under BlockContainer.
/// </summary>
public class BattleBlockManager : MonoBehaviour
{
    #region prefab obj
    /// <summary>
    /// Parent transform for all blocks. Both InitBlock overloads move it to
    /// Global.BattleBlockStartPos before any block is placed.
    /// </summary>
    [SerializeField]
    public GameObject BlockContainer;

    /// <summary>
    /// Normal, rare and epic prefab lists. SetPercent reassigns them from the player info, so the
    /// inspector contents only matter until that first call.
    /// </summary>
    public List<PlayerOwnedBlock> NormalBlockPrefabs = new List<PlayerOwnedBlock>();
    public List<PlayerOwnedBlock> RareBlockPrefabs = new List<PlayerOwnedBlock>() ;
    public List<PlayerOwnedBlock> EpicBlockPrefabs = new List<PlayerOwnedBlock>();
    #endregion
    #region private property
    private BattleManager battleManager;
    /// <summary>
    /// Roll bands on a 1–100 scale as (low, high). Only y is read in rolls, and epic is tested
    /// before rare, so y alone is enough. With EpicPercent 5 and RarePercent 15 the bands are (1,5)
    /// and (6,20): a roll of 3 gives epic, 12 gives rare and 50 gives normal.
    /// </summary>
    private Vector2Int EpicPercent = Vector2Int.zero;
    private Vector2Int RarePercent = Vector2Int.zero;
    private PlayerBaseBlock Player;
    private List<Vector3> EmptySlot = new List<Vector3>();
    /// <summary>
    /// Rebuilt at each enemy turn, mapping each acting enemy's BlockKey to whether it has finished
    /// its move or attack.
    /// </summary>
    private Dictionary<string, bool> FinishedEnemyList;

    /// <summary>
    /// Key this manager passes to FinishSubStep so the battle manager can tell which sub-step
    /// completed.
    /// </summary>
    public string ManagerName
    {
        get
        {
            return "BattleBlockManager";
        }
    }

    /// <summary>
    /// Counts of rare and epic blocks on the board, compared against RareMax and EpicMax before
    /// another of that quality is rolled. SetBlockFixed recounts them from the surviving blocks.
    /// </summary>
    private int RareExist;
    private int EpicExist;
    #endregion

    #region public function
    /// <summary>
    /// Live blocks on the board. Block_OnRemove drops a block from this list, and SetBlockAttr adds
    /// new ones.
    /// </summary>
    public List<BaseBlock> Blocks { get; set; }

    /// <summary>
    /// The chain being dragged, in link order. Index 0 is the block the chain started from, and
    /// LinkActive skips it when playing the chain out.
    /// </summary>
    public List<BaseBlock> LinkedBlock { get; private set; }

    public PlayerBaseBlock CurrentPlayer
    {
        get { return Player; }
    }

    /// <summary>
    /// Running counter handed to each new enemy as ShowIndex. BlockRunning orders enemy turns by
    /// that value, so earlier spawns act first.
    /// </summary>
    public int ShowedEnemyNum { get; set; }


    /// <summary>
    /// Each call adds one more handler per key-change event, so each call is meant to be matched by
    /// one DestoryEverything call. SetPercent also needs battleManager to be set already.
    /// </summary>
    public void InitPercent()
    {
        GameManager.Instance.PlayerInfo.OnNormalBlockKeysChange += PlayerInfo_OnNormalBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnRareBlockKeysChange += PlayerInfo_OnRareBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnEpicBlockKeysChange += PlayerInfo_OnEpicBlockKeysChange;
        SetPercent();
    }

    /// <summary>
    /// Removes the three handlers that InitPercent added.
    /// </summary>
    public void DestoryEverything()
    {
        GameManager.Instance.PlayerInfo.OnNormalBlockKeysChange -= PlayerInfo_OnNormalBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnRareBlockKeysChange -= PlayerInfo_OnRareBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnEpicBlockKeysChange -= PlayerInfo_OnEpicBlockKeysChange;
    }

    /// <summary>
    /// Reloads the prefab lists and rebuilds the roll bands whenever the player's block keys
    /// change, then hands the lists to the battle manager. The rare band starts right after the
    /// epic band. If there are no epic blocks, EpicPercent.y is 0 and the rare band becomes (1,
    /// RarePercent).
    /// </summary>
    private void SetPercent()
    {
        NormalBlockPrefabs = GameManager.Instance.PlayerInfo.NormalBlocks;
        RareBlockPrefabs = GameManager.Instance.PlayerInfo.RareBlocks;
        EpicBlockPrefabs = GameManager.Instance.PlayerInfo.EpicBlocks;
        // A band is set only when the matching list is non-empty and is cleared otherwise, so a
        // roll never lands in the band of an empty list.
        if (EpicBlockPrefabs.Count > 0)
        {
            EpicPercent = new Vector2Int(1, GameManager.Instance.PlayerInfo.EpicPercent);
        }
        else
        {
            EpicPercent = Vector2Int.zero;
        }
        if (RareBlockPrefabs.Count > 0)
        {
            RarePercent = new Vector2Int(EpicPercent.y + 1, EpicPercent.y + GameManager.Instance.PlayerInfo.RarePercent);
        }
        else
        {
            RarePercent = Vector2Int.zero;
        }
        // The class argument is the fixed value PlayerClass.Dwarf, whatever the player's actual
        // class is.
        battleManager.SetBlockCollection(NormalBlockPrefabs, RareBlockPrefabs, EpicBlockPrefabs, PlayerClass.Dwarf);
    }

    private void PlayerInfo_OnEpicBlockKeysChange(PlayerInfoModel sender, AnimationConfig AnimationConfig)
    {
        SetPercent();
    }

    private void PlayerInfo_OnRareBlockKeysChange(PlayerInfoModel sender, AnimationConfig AnimationConfig)
    {
        SetPercent();
    }

    private void PlayerInfo_OnNormalBlockKeysChange(PlayerInfoModel sender, AnimationConfig AnimationConfig)
    {
        SetPercent();
    }

    /// <summary>
    /// Builds a fresh board for a new stage. Cells are walked in row-major order from j, so with
    /// BattleXNum 6, j = 14 gives x = 2, y = 2. The returned delay is the longest value returned by
    /// an epic block's Init, and InitOver waits that long before reporting the step finished.
    /// </summary>
    public void InitBlock(BattleManager _battleManager, StageStorage stage)
    {
        InitUpdatePos();
        float delay = 0f;
        // battleManager must be assigned before InitPercent, because SetPercent calls into it.
        battleManager = _battleManager;
        NeedSetPos = new List<Vector3>();
        InitPercent();
        BlockContainer.transform.position = Global.BattleBlockStartPos;
        Blocks = new List<BaseBlock>();
        bool playerCreated = false;
        int EpicMax = GameManager.Instance.PlayerInfo.EpicMax;
        int RareMax = GameManager.Instance.PlayerInfo.RareMax;
        // Visits every cell exactly once, so after the loop Blocks holds one block per cell.
        for (int j = 0; j < Global.BattleXNum * Global.BattleYNum; j++)
        {
            float waittime = Random.Range(0f, 0.5f);
            BaseBlock blockcreate = null;
            int x = j % Global.BattleXNum;
            int y = j / Global.BattleXNum;
            // Cells within xCut columns or yCut rows of any edge become bricks. With BattleXNum 7
            // and xCut 1, columns 0 and 6 are bricks.
            if (x < stage.xCut || x > Global.BattleXNum - 1 - stage.xCut || y < stage.yCut || y > Global.BattleYNum - 1 - stage.yCut)
            {
                blockcreate = (Instantiate(BrickPrefab) as GameObject).GetComponent<BaseBlock>();
                blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform);
            }
            else if (!playerCreated)
            {
                playerCreated = true;
                var playerPrefab = UserData.GetPlayerBlockPrefab(GameManager.Instance.PlayerInfo.Playerclass);
                var newPlayer = Instantiate(playerPrefab) as GameObject;
                blockcreate = newPlayer.GetComponent<BaseBlock>();
                blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform);
                Player = blockcreate as PlayerBaseBlock;
            }
            else {
                // Integer Random.Range excludes its upper bound, so the roll is 1 to 100
                // inclusive.
                int randompercent = Random.Range(1, 101);
                // When the epic cap has been reached, a roll inside the epic band still passes the
                // rare test, because the rare test uses only RarePercent.y. With bands (1,5) and
                // (6,20) and the epic cap full, a roll of 3 gives a rare block.
                if (randompercent <= EpicPercent.y && EpicExist < EpicMax)
                {
                    EpicExist++;
                    int lv = Random.Range(0, EpicBlockPrefabs.Count);
                    blockcreate = (Instantiate(EpicBlockPrefabs[lv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    // Only epic Init return values feed the delay that InitOver waits on.
                    float showHidedelay= blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform, EpicBlockPrefabs[lv].BlockLv);
                    if (showHidedelay > delay)
                    {
                        delay = showHidedelay;
                    }
                }
                else if (randompercent <= RarePercent.y && RareExist < RareMax)
                {
                    RareExist++;
                    int lv = Random.Range(0, RareBlockPrefabs.Count);
                    blockcreate = (Instantiate(RareBlockPrefabs[lv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform, RareBlockPrefabs[lv].BlockLv);
                }
                else
                {
                    int lv = Random.Range(0, NormalBlockPrefabs.Count);
                    var blockprefab = Instantiate(NormalBlockPrefabs[lv].BlockPrefab) as GameObject;
                    blockcreate = blockprefab.GetComponent<BaseBlock>();
                    blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform, NormalBlockPrefabs[lv].BlockLv);
                }
            }

            // Subscribing here means a removed block leaves Blocks and sets HasRemoved, which
            // later refill passes rely on.
            blockcreate.OnRemove += Block_OnRemove;
            Blocks.Add(blockcreate);
        }

        StartCoroutine(InitOver(delay));
    }

    /// <summary>
    /// Rebuilds the board from a saved state. The player is placed at status.BonfirePos, and that
    /// test comes before the border test, so the player's cell takes precedence even when it lies
    /// in the cut border. Every other cell is built as in the stage-start overload.
    /// </summary>
    public void InitBlock(BattleManager _battleManager, GameStatusModel status, StageStorage stage)
    {
        InitUpdatePos();
        float delay = 0f;
        battleManager = _battleManager;
        NeedSetPos = new List<Vector3>();
        InitPercent();
        Blocks = new List<BaseBlock>();
        BlockContainer.transform.position = Global.BattleBlockStartPos;
        int EpicMax = GameManager.Instance.PlayerInfo.EpicMax;
        int RareMax = GameManager.Instance.PlayerInfo.RareMax;
        for (int j = 0; j < Global.BattleXNum * Global.BattleYNum; j++)
        {
            float waittime = Random.Range(0f, 0.5f);
            BaseBlock blockcreate = null;
            int x = j % Global.BattleXNum;
            int y = j / Global.BattleXNum;

            if (x == status.BonfirePos.x && y == status.BonfirePos.y)
            {
                var playerPrefab = UserData.GetPlayerBlockPrefab(GameManager.Instance.PlayerInfo.Playerclass);
                var newPlayer = Instantiate(playerPrefab) as GameObject;
                blockcreate = newPlayer.GetComponent<BaseBlock>();
                blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform);
                Player = blockcreate as PlayerBaseBlock;
            }
            else if (x < stage.xCut || x > Global.BattleXNum - 1 - stage.xCut || y < stage.yCut || y > Global.BattleYNum - 1 - stage.yCut)
            {
                blockcreate = (Instantiate(BrickPrefab) as GameObject).GetComponent<BaseBlock>();
                blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform);
            }
            else
            {
                int randompercent = Random.Range(1, 101);
                if (randompercent <= EpicPercent.y && EpicExist < EpicMax)
                {
                    EpicExist++;
                    int lv = Random.Range(0, EpicBlockPrefabs.Count);
                    blockcreate = (Instantiate(EpicBlockPrefabs[lv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    float showHidedelay = blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform, EpicBlockPrefabs[lv].BlockLv);
                    if (showHidedelay > delay)
                    {
                        delay = showHidedelay;
                    }
                }
                else if (randompercent <= RarePercent.y && RareExist < RareMax)
                {
                    RareExist++;
                    int lv = Random.Range(0, RareBlockPrefabs.Count);
                    blockcreate = (Instantiate(RareBlockPrefabs[lv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform, RareBlockPrefabs[lv].BlockLv);
                }
                else
                {
                    int lv = Random.Range(0, NormalBlockPrefabs.Count);
                    var blockprefab = Instantiate(NormalBlockPrefabs[lv].BlockPrefab) as GameObject;
                    blockcreate = blockprefab.GetComponent<BaseBlock>();
                    blockcreate.Init(waittime, battleManager, x, y, BlockContainer.transform, NormalBlockPrefabs[lv].BlockLv);
                }
            }
            blockcreate.OnRemove += Block_OnRemove;
            Blocks.Add(blockcreate);
        }

        StartCoroutine(InitOver(delay));
    }

    /// <summary>
    /// Waits for the longest animation delay and then reports this manager's sub-step as finished.
    /// </summary>
    private IEnumerator InitOver(float delay)
    {
        yield return new WaitForSeconds(delay);
        battleManager.FinishSubStep(ManagerName);
    }
    #endregion

    #region generate block
    /// <summary>
    /// Empty cells waiting for a new block, as (x, y, z). SetBlock shuffles them, uses z to stagger
    /// the appearance when ordered, and clears the list when it is done.
    /// </summary>
    public List<Vector3> NeedSetPos { get; private set; }

    /// <summary>
    /// Gives every column a fresh zeroed row of BattleYNum counts. RemovedPos rows must exist
    /// before SetBlockFromTopWithoutPlayer or RemovePosClear read them.
    /// </summary>
    private void InitUpdatePos()
    {

        for (int i = 0; i < Global.BattleXNum; i++)
        {
            RemovedPos[i] = new int[Global.BattleYNum];
        }
    }

    /// <summary>
    /// Handler attached to every block's OnRemove. It keeps Blocks in sync and flags that a refill
    /// pass is needed.
    /// </summary>
    private void Block_OnRemove(BaseBlock sender)
    {
        if (Blocks.Contains(sender))
        {
            Blocks.Remove(sender);
        }
        HasRemoved = true;
    }

    /// <summary>
    /// Passes the number of empty cells and the number of enemies already on the board to the
    /// battle manager, which returns the enemy prefabs to spawn.
    /// </summary>
    private List<EnemyBaseBlock> GenerateEnemiesPrefab(int emptyslot)
    {
        int enemycount = Blocks.Where(t => t.MainType == BlockType.Enemy).Count();
        List<EnemyBaseBlock> prefab = battleManager.GetEnemyPrefabs(emptyslot, enemycount);
        return prefab;
    }
    private EventOption GetEventPrefab()
    {
        EventOption prefab = battleManager.GetEventPrefab();
        return prefab;
    }

    /// <summary>
    /// Instantiates the event prefab and copies the option's quality onto the new block. The block
    /// is not yet initialised or placed.
    /// </summary>
    private EventBaseBlock GenerateEventPrefab(EventOption prefab)
    {
        EventBaseBlock obj = Instantiate(prefab.EventPrefab).GetComponent<EventBaseBlock>();

        obj.SetQuality(prefab.EventQuality);

        return obj;
    }

    /// <summary>
    /// Event prefab that LinkActive queues as loot when a killed enemy passes its reward roll.
    /// </summary>
    [SerializeField]
    private EventBaseBlock RewardChestPrefab;

    [SerializeField]
    private EventBaseBlock BonfirePrefab;

    /// <summary>
    /// Brick used for cut border cells and for covering the board during the bonfire event.
    /// </summary>
    [SerializeField]
    private UnityEngine.Object BrickPrefab;

    /// <summary>
    /// Refill coroutine: removes dead enemies, waits for their kill animations, then lets the
    /// remaining blocks fall and fills the gaps.
    /// </summary>
    public IEnumerator StartSetBlock()
    {
        // Destroyed Unity objects compare equal to null, so this drops entries whose game objects
        // are already gone.
        Blocks.RemoveAll(t => t == null);
        //clear enemy first

        float delay = ClearDeadEnemy();

        yield return new WaitForSeconds(delay);

        //生成
        //generate enemy prefab
        SetBlockFixed();
    }

    /// <summary>
    /// Set by Block_OnRemove. The refill passes do nothing but report finished while it is false,
    /// and they clear it after refilling.
    /// </summary>
    public bool HasRemoved = false;
    /// <summary>
    /// Finish-move state for the current chain: the BlockKey of the block that started the limit,
    /// and how many more appends are allowed. An empty ID means no limit is active.
    /// </summary>
    private int LinkFinishMoveLimit = 0;
    private string LinkFinishMoveBlockID = string.Empty;

    /// <summary>
    /// Gravity pass. In each column, movable blocks slide down into the lowest free non-fixed rows,
    /// and the rows left at the top are queued in NeedSetPos and filled by SetBlock.
    /// </summary>
    public void SetBlockFixed()
    {
        if (!HasRemoved)
        {
            battleManager.FinishSubStep(ManagerName);
            return;
        }

        // Recounting from the survivors makes the rare and epic caps apply to what is actually on
        // the board before new blocks are rolled.
        RareExist = 0;
        EpicExist = 0;

        // Per-column grids indexed [x][y]. fixedcheck marks cells held by Fixed blocks, and
        // blockcheck holds each movable block at its current cell.
        BaseBlock[][] blockcheck = new BaseBlock[Global.BattleXNum][];
        int[][] fixedcheck = new int[Global.BattleXNum][];
        for (int i = 0; i < Global.BattleXNum; i++)
        {
            blockcheck[i] = new BaseBlock[Global.BattleYNum];
            fixedcheck[i] = new int[Global.BattleYNum];
        }
        for (int i = 0; i < Blocks.Count; i++)
        {
            if (Blocks[i].Quality == BlockQuality.Epic)
            {
                EpicExist++;
            }
            if (Blocks[i].Quality == BlockQuality.Rare)
            {
                RareExist++;
            }
            // Fixed blocks keep their cell. Their rows are skipped as targets, so movable blocks
            // land around them.
            if (Blocks[i].Attr.Contains(BlockAttr.Fixed))
            {
                fixedcheck[Blocks[i].BattlePosX][Blocks[i].BattlePosY] = 1;
            }
            else
            {
                blockcheck[Blocks[i].BattlePosX][Blocks[i].BattlePosY] = Blocks[i];
            }
        }

        //更移位置
        float delay2 = 0f;
        // For each non-fixed row j, take the next movable block at or above prevoffset and move it
        // to row j. Example with YNum 5: blocks at y 0 and 3 give j=0 → block from 0 (distance 0),
        // j=1 → block from 3 (distance 2), and rows 2, 3, 4 are queued as empty.
        for (int i = 0; i < Global.BattleXNum; i++)
        {
            int prevoffset = 0;
            for (int j = 0; j < Global.BattleYNum; j++)
            {
                if (fixedcheck[i][j] == 1)
                {
                    continue;
                }
                BaseBlock movetarget = null;
                for (int k = prevoffset; k < Global.BattleYNum; k++)
                {
                    if (blockcheck[i][k] != null)
                    {
                        prevoffset = k + 1;
                        movetarget = blockcheck[i][k];
                        break;
                    }
                }
                if (movetarget != null)
                {

                    // A random 0.2–0.35 s start staggers the falling blocks. delay2 keeps the
                    // longest value so the step ends after the last one.
                    float waittime = Random.Range(0.2f, 0.35f);
                    if (waittime > delay2)
                    {
                        delay2 = waittime;
                    }
                    movetarget.UpdatePosition(waittime, movetarget.BattlePosY - j);
                }
                else
                {
                    NeedSetPos.Add(new Vector3(i, j, 0f));
                }
            }
        }

        //生成
        float delay = SetBlock(false);
        if (delay > delay2)
        {
            delay2 = delay;
        }
        HasRemoved = false;
        StartCoroutine(InitOver(delay2));
    }

    /// <summary>
    /// Per column, a count for each row. Summing the entries below a block's row gives how far that
    /// block falls, and summing the whole column gives how many top cells need refilling.
    /// </summary>
    public int[][] RemovedPos = new int[Global.BattleXNum][];

    /// <summary>
    /// Refill pass that treats the player's column separately. Other columns fall by the removal
    /// counts below each block. In the player's column the player stays on its row, and the other
    /// blocks claim the lowest free rows around it.
    /// </summary>
    public void SetBlockFromTopWithoutPlayer()
    {
        int prevoffset = 0;


        // Removals below the player in its own column. The loop over that column hands this number
        // out as one extra row of fall to blocks above the player.
        prevoffset = RemovedPos[Player.BattlePosX].Take(Player.BattlePosY).Sum();

        BaseBlock[] blockcheck = new BaseBlock[Global.BattleYNum];
        int[] filledcheck = new int[Global.BattleYNum];
        float delay2 = 0f;
        if (HasRemoved)
        {
            //wait update first
            for (int i = 0; i < Blocks.Count; i++)
            {
                if (Blocks[i].BattlePosX == Player.BattlePosX)
                {
                    // Blocks in the player's column are indexed by row and handled after the other
                    // columns.
                    blockcheck[Blocks[i].BattlePosY] = Blocks[i];
                }
                else
                {
                    // Example: RemovedPos[x] = {0,1,0,1,0} and a block at y 4 gives Take(4).Sum()
                    // = 2, so the block falls two rows.
                    int offset = RemovedPos[Blocks[i].BattlePosX].Take(Blocks[i].BattlePosY).Sum();
                    float waittime = Random.Range(0.2f, 0.35f);
                    if (waittime > delay2)
                    {
                        delay2 = waittime;
                    }
                    Blocks[i].UpdatePosition(waittime, offset);
                }
            }

            // Each other column gets as many top cells queued as it had removals. With YNum 6 and
            // two removals, rows 5 and 4 are queued.
            for (int i = 0; i < RemovedPos.Length; i++)
            {
                int removecount = RemovedPos[i].Sum();
                for (int j = 0; j < removecount; j++)
                {
                    int y = Global.BattleYNum - 1 - j;
                    if (i != Player.BattlePosX)
                    {
                        NeedSetPos.Add(new Vector3(i, y, 0f));
                    }
                }
            }

            int emptycount = 0;
            // Marks the player's row as taken before the column's blocks claim the lowest free
            // rows.
            filledcheck[Player.BattlePosY] = 1;
            for (int i = 0; i < blockcheck.Length; i++)
            {
                if (blockcheck[i] == null || blockcheck[i].MainType == BlockType.Player)
                {
                    continue;
                }
                int offset = RemovedPos[Player.BattlePosX].Take(blockcheck[i].BattlePosY).Sum();

                if (i > Player.BattlePosY && prevoffset > 0)
                {
                    offset += 1;
                    prevoffset--;
                }
                float waittime = Random.Range(0.2f, 0.35f);
                if (waittime > delay2)
                {
                    delay2 = waittime;
                }
                blockcheck[i].UpdatePosition(waittime, offset);

                // Each moved block claims the lowest unclaimed row. Example with YNum 5: the
                // player on row 2 and blocks on rows 0 and 4 fill rows 2, 0 and 1, leaving rows 3
                // and 4 to be queued.
                while (filledcheck[emptycount] == 1)
                {
                    emptycount++;
                }
                filledcheck[emptycount] = 1;
            }

            //prevoffset fill top
            for (int i = 0; i < filledcheck.Length; i++)
            {
                if (filledcheck[i] == 0)
                {
                    NeedSetPos.Add(new Vector3(Player.BattlePosX, i, 0f));
                }
            }
            blockcheck = null;
            filledcheck = null;
            HasRemoved = false;
            //generate enemy prefab
            RemovePosClear();
            float delay = SetBlock(false);
            if (delay > delay2)
            {
                delay2 = delay;
            }
            StartCoroutine(InitOver(delay2));
        }
        else
        {
            // Nothing was removed, so there is nothing to move or fill.
            battleManager.FinishSubStep(ManagerName);
        }
    }

    /// <summary>
    /// Zeroes the existing rows in place, so InitUpdatePos must have allocated them.
    /// </summary>
    void RemovePosClear()
    {
        for (int i = 0; i < Global.BattleXNum; i++)
        {
            for (int j = 0; j < Global.BattleYNum; j++)
            {
                RemovedPos[i][j] = 0;
            }
        }
    }

    /// <summary>
    /// 設置方塊 並返回秒數
    /// </summary>
    /// <returns></returns>
    public float SetBlock(bool ordershow = true)
    {
        float delay = 0f;
        //取得要生成怪物的Prefab並獲得要生成的數量
        var enemyprefabs = GenerateEnemiesPrefab(NeedSetPos.Count);

        //打亂順序
        NeedSetPos = NeedSetPos.OrderBy(x => System.Guid.NewGuid()).ToList();
        // With more than 20 cells, the ordered stagger is replaced by random short starts.
        if (NeedSetPos.Count > 20)
        {
            //超過20個不會走下排序到完成會很久 只會一直生成等waittime結束 故關閉
            ordershow = false;
        }

        int EpicMax = GameManager.Instance.PlayerInfo.EpicMax;
        int RareMax = GameManager.Instance.PlayerInfo.RareMax;
        for (int i = 0; i < NeedSetPos.Count; i++)
        {
            BaseBlock blockcreate = null;
            int upgrade = 0;
            var eventprefabs = GetEventPrefab();
            if (eventprefabs != null)
            {
                blockcreate = GenerateEventPrefab(eventprefabs);
                battleManager.AddEvent(blockcreate);
            }
            else if (enemyprefabs != null && i < enemyprefabs.Count())
            {
                try
                {
                    blockcreate = Instantiate(enemyprefabs[i].gameObject).GetComponent<BaseBlock>();
                    battleManager.BornEnemy(blockcreate);
                }
                catch
                {
                    Debug.LogError("set error:  enemy count=" + enemyprefabs.Count);
                    Debug.LogError("set error:  i=" + i);
                    Debug.LogError("set error:  enemy=" + enemyprefabs[i]);
                    Debug.LogError("set error:  enemy type=" + enemyprefabs[i]);
                    Debug.LogError("set error:  enemy id=" + enemyprefabs[i].ID);

                }

                EnemyBaseBlock enemyblock = blockcreate as EnemyBaseBlock;
                enemyblock.OnAttack += Enemy_OnAttack;
                enemyblock.OnMoveOver += Enemy_OnMoveOver;
                enemyblock.OnWound += Enemyblock_OnWound;
                enemyblock.OnDead += Enemyblock_OnDead;
                enemyblock.OnDodge += Enemyblock_OnDodge;
                // ShowIndex fixes the enemy's turn order in BlockRunning, and the counter moves on
                // after each spawn.
                enemyblock.ShowIndex = ShowedEnemyNum;
                enemyblock.RewardRate = enemyprefabs[i].RewardRate;
                // Boss enemies are also registered with the battle manager.
                if (enemyblock.Enemyquality == Assets.Script.Common.EnemyQuality.Boss)
                {
                    battleManager.RegisterBoss(enemyblock);
                }
                ShowedEnemyNum++;
            }
            else
            {
                // Same quality roll and caps as in InitBlock, with the chosen entry's BlockLv
                // passed to Init as upgrade.
                int randompercent = Random.Range(1, 101);
                if (randompercent <= EpicPercent.y && EpicExist < EpicMax)
                {
                    EpicExist++;
                    int upgradelv = Random.Range(0, EpicBlockPrefabs.Count);
                    blockcreate = (Instantiate(EpicBlockPrefabs[upgradelv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    upgrade = EpicBlockPrefabs[upgradelv].BlockLv;
                }
                else if (randompercent <= RarePercent.y && RareExist < RareMax)
                {
                    RareExist++;
                    int upgradelv = Random.Range(0, RareBlockPrefabs.Count);
                    blockcreate = (Instantiate(RareBlockPrefabs[upgradelv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    upgrade= RareBlockPrefabs[upgradelv].BlockLv;
                }
                else
                {
                    int upgradelv = Random.Range(0, NormalBlockPrefabs.Count);
                    blockcreate =  (Instantiate(NormalBlockPrefabs[upgradelv].BlockPrefab) as GameObject).GetComponent<BaseBlock>();
                    upgrade= NormalBlockPrefabs[upgradelv].BlockLv;
                }
            }


            //依據順序等待
            float waittime = 0f;
            if (ordershow)
            {
                // Ordered mode starts each block after z × 0.1 s, so z = 3 starts 0.3 s in.
                // Unordered mode uses a random 0–0.25 s start.
                waittime = blockcreate.Init(NeedSetPos[i].z * 0.1f, battleManager, NeedSetPos[i].x, NeedSetPos[i].y, BlockContainer.transform, upgrade);
            }
            else
            {
                waittime = blockcreate.Init(Random.Range(0f, 0.25f), battleManager, NeedSetPos[i].x, NeedSetPos[i].y, BlockContainer.transform, upgrade);
            }
            if (waittime > delay)
            {
                delay = waittime;
            }
            // Adds the block to Blocks and hooks its removal.
            SetBlockAttr(ref blockcreate, NeedSetPos[i].x, NeedSetPos[i].y);
        }
        NeedSetPos.Clear();
        return delay;
    }

    /// <summary>
    /// 生成單個方塊
    /// </summary>
    /// <param name="prefab">prefab</param>
    /// <param name="pos">位置</param>
    /// <param name="upgrade">方塊等級 最弱為0</param>
    public BaseBlock SetSingleBlock(BaseBlock prefab, Vector2 pos, int upgrade)
    {
        var blockcreate =  Instantiate(prefab.gameObject).GetComponent<BaseBlock>();
        blockcreate.Init(0f, battleManager, pos.x, pos.y, BlockContainer.transform, upgrade);
        SetBlockAttr(ref blockcreate, pos.x, pos.y);
        return blockcreate;
    }

    /// <summary>
    /// Places one enemy at once, with the same event wiring, ShowIndex, reward rate and boss
    /// registration as enemies spawned by SetBlock.
    /// </summary>
    public EnemyBaseBlock SetSingleEnemy(EnemyBaseBlock prefab, Vector2 pos)
    {
        var blockcreate = Instantiate(prefab.gameObject).GetComponent<BaseBlock>();
        battleManager.BornEnemy(blockcreate);
        EnemyBaseBlock enemyblock = blockcreate as EnemyBaseBlock;
        enemyblock.OnAttack += Enemy_OnAttack;
        enemyblock.OnMoveOver += Enemy_OnMoveOver;
        enemyblock.OnWound += Enemyblock_OnWound;
        enemyblock.OnDead += Enemyblock_OnDead;
        enemyblock.OnDodge += Enemyblock_OnDodge;
        enemyblock.ShowIndex = ShowedEnemyNum;
        enemyblock.RewardRate = prefab.RewardRate;
        if (enemyblock.Enemyquality == Assets.Script.Common.EnemyQuality.Boss)
        {
            battleManager.RegisterBoss(enemyblock);
        }
        ShowedEnemyNum++;
        blockcreate.Init(0f, battleManager, pos.x, pos.y, BlockContainer.transform, 0);
        SetBlockAttr(ref blockcreate, pos.x, pos.y);
        return enemyblock;
    }
    #endregion

    #region destory block
    /// <summary>
    /// Starts the kill for every enemy whose Dead flag is set and returns the longest kill time, or
    /// 0 when the board has no enemies.
    /// </summary>
    private float ClearDeadEnemy()
    {
        bool hasdead = false;
        float destorytime = 0f;
        List<BaseBlock> enemylist = Blocks.Where(t => t.MainType == BlockType.Enemy).ToList();
        if (enemylist == null || enemylist.Count() == 0)
        {
            return 0f;
        }

        EnemyBaseBlock[] enemys = new EnemyBaseBlock[enemylist.Count()];

        for (int i = 0; i < enemylist.Count(); i++)
        {
            enemys[i] = enemylist[i] as EnemyBaseBlock;
        }

        foreach (EnemyBaseBlock block in enemys)
        {
            if (block.Dead)
            {
                hasdead = true;

                block.WaitDestroy();
                float destroywait = block.Kill();
                if (destroywait > destorytime)
                {
                    destorytime = destroywait;
                }
            }
        }
        return destorytime;
    }
    #endregion

    #region BlockEvent
    /// <summary>
    /// Adds the block to Blocks and hooks its removal. Bonfire bricks pass addBlocks false, so they
    /// stay out of Blocks and are tracked in bricklist.
    /// </summary>
    private void SetBlockAttr(ref BaseBlock block, float bpx, float bpy,bool addBlocks=true)
    {
        if (addBlocks)
        {
            block.OnRemove += Block_OnRemove;
            Blocks.Add(block);
        }
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    public bool BlockStay(BaseBlock block)
    {
        return true;
    }

    /// <summary>
    /// 開始連結
    /// </summary>
    /// <param name="block"></param>
    /// <returns></returns>
    public bool StartLink(BaseBlock block)
    {
        LinkedBlock = new List<BaseBlock>();

        LinkedBlock.Add(block);
        block.Link(true);

        LinkFinishMoveBlockID = string.Empty;
        LinkFinishMoveLimit = 0;
        return true;
    }

    /// <summary>
    /// 連結增加
    /// </summary>
    /// <param name="block"></param>
    /// <returns></returns>
    public int LinkIncrease(BaseBlock block, out BlockActiveModel activeTempResult, out BlockType comfirmBlockType)
    {
        comfirmBlockType = BlockType.None;
        activeTempResult = new BlockActiveModel();
        //Linked Count=0
        if (LinkedBlock == null || LinkedBlock.Count == 0)
        {
            return 0;
        }

        BaseBlock prevBlock = LinkedBlock[LinkedBlock.Count - 1];
        BaseBlock prevBlock2 = null;
        if (LinkedBlock.Count > 1)
        {
            prevBlock2 = LinkedBlock[LinkedBlock.Count - 2];
        }

        // Touching the player unlinks every chained block, clears the chain and re-enables all
        // blocks except the player.
        if (block.MainType == BlockType.Player)
        {
            //不能返回自己
            block.PlayUnlinkSound();
            for (int i = 0; i < LinkedBlock.Count; i++)
            {
                LinkedBlock[i].Link(false);
            }
            LinkedBlock.Clear();
            SetLinkEnable(BlockType.Everything);
            LinkFinishMoveBlockID = string.Empty;
            LinkFinishMoveLimit = 0;
            comfirmBlockType = BlockType.Player;
            return -2;
        }
        else if (block == prevBlock2)
        {
            if (prevBlock2 != null)
            {
                prevBlock2.Unlinkable(false);
            }
            prevBlock.Link(false);
            LinkedBlock.Remove(prevBlock);
            //取消時要重新設定

            //第三步
            if (LinkedBlock.Count > 1)
            {
                LinkedBlock[LinkedBlock.Count - 2].Unlinkable(true);
            }
            activeTempResult = prevBlock.ActiveTest();

            // If the undone block had changed the allowed next type, the filter is reset to what
            // the new last block allows.
            if (prevBlock2.LinkNextType != prevBlock.LinkNextType)
            {
                SetLinkEnable(prevBlock2.LinkNextType);
            }
            block.PlayUnlinkSound();

            // Back at the start block, any block type may be linked again and the finish-move
            // limit is cleared.
            if (prevBlock2.MainType == BlockType.Player)
            {
                //剛開始
                SetLinkEnable(BlockType.Everything);
                LinkFinishMoveBlockID = string.Empty;
                LinkFinishMoveLimit = 0;
                comfirmBlockType = BlockType.Player;
            }
            else if (LinkFinishMoveBlockID != string.Empty)
            {
                if (prevBlock.BlockKey == LinkFinishMoveBlockID)
                {
                    LinkFinishMoveBlockID = string.Empty;
                    LinkFinishMoveLimit = 0;
                    SetLinkEnable(prevBlock2.LinkNextType);
                }
                else
                {
                    LinkFinishMoveLimit++;
                    if (LinkFinishMoveLimit == 1)
                    {
                        SetLinkEnable(prevBlock2.LinkNextType);
                    }
                }
            }
            return -1;

        }
        else
        {

            // A finish-move limit that has reached zero blocks any further append.
            if (LinkFinishMoveBlockID != string.Empty && LinkFinishMoveLimit == 0)
            {
                return 0;
            }
            else if (Mathf.Abs(block.BattlePos.x - prevBlock.BattlePos.x) > prevBlock.LinkRange ||
                Mathf.Abs(block.BattlePos.y - prevBlock.BattlePos.y) > prevBlock.LinkRange)
            {
                return 0;
            }
            else if (prevBlock.LinkNextType != BlockType.Everything && !block.LinkFitType.Contains(prevBlock.LinkNextType))
            {
                return 0;
            }
            else if (prevBlock.LinkNextType == BlockType.None)
            {
                return 0;
            }
            else
            {
                // The block that is about to become second-to-last gets Unlinkable(true), and the
                // one before it loses it.
                if (LinkedBlock.Count > 0)
                {
                    prevBlock.Unlinkable(true);
                }

                if (LinkedBlock.Count > 1)
                {
                    prevBlock2.Unlinkable(false);
                }

                // The start block keeps Unlinkable(true) even after it falls further back in the
                // chain.
                if (prevBlock2 != null && prevBlock2.MainType == BlockType.Player)
                {
                    prevBlock2.Unlinkable(true);
                    //新的起點要再把先前弄回去
                    //加上起點後原本的幾個就要ON回來
                }
                LinkedBlock.Add(block);
                block.PlayLinkSound();
                activeTempResult = block.ActiveTest();

                block.Link(true);

                // The first block after an Everything link fixes the chain's type, and the enable
                // filter switches to what that block allows next.
                if (prevBlock.LinkNextType == BlockType.Everything)
                {
                    comfirmBlockType = block.MainType;
                    SetLinkEnable(block.LinkNextType);

                }
                else if (block.LinkNextType != prevBlock.LinkNextType)
                {
                    SetLinkEnable(block.LinkNextType);
                }
                //Linked Finish Move
                if (block.LinkFinishMove && LinkFinishMoveBlockID == string.Empty)
                {
                    LinkFinishMoveBlockID = block.BlockKey;
                    LinkFinishMoveLimit = block.LinkFinishMax;
                }
                else if (LinkFinishMoveBlockID != string.Empty)
                {
                    LinkFinishMoveLimit--;
                    if (LinkFinishMoveLimit == 0)
                    {
                        setAllDisable();
                    }
                }
                return 1;
            }
        }
    }

    /// <summary>
    /// Ends dragging, re-enables every block and returns 2 when the last block is an event (with
    /// the event at index 1 returned), 1 for any other chain longer than one, and 0 when only the
    /// start block is linked. LinkedBlock must already contain at least one block.
    /// </summary>
    public int LinkOver(out EventBaseBlock eventblock)
    {
        BlockType comfirmBlockType = LinkedBlock[LinkedBlock.Count - 1].MainType;
        eventblock = null;
        foreach (BaseBlock block in Blocks)
        {
            block.EnableLink(true);
            block.OverLink();
        }
        if (LinkedBlock.Count > 1)
        {
            if (comfirmBlockType == BlockType.Event)
            {
                eventblock = LinkedBlock[1] as EventBaseBlock;
                return 2;
            }
            else
            {
                //消除區塊
                return 1;
            }
        }
        else
        {
            //衝
            return 0;
        }
    }

    /// <summary>
    /// Blocks already in the chain are left unchanged. Everything enables every non-player block;
    /// any other type enables exactly the blocks whose LinkFitType contains it and disables the
    /// rest.
    /// </summary>
    private void SetLinkEnable(BlockType linkType)
    {
        foreach (BaseBlock block in Blocks)
        {
            if (block.Linked)
            {
                continue;
            }
            if (linkType == BlockType.Everything && block.MainType != BlockType.Player)
            {
                block.EnableLink(true);
                continue;
            }

            if (block.LinkFitType.Contains(linkType))
            {
                block.EnableLink(true);
            }
            else
            {
                block.EnableLink(false);
            }
        }
    }

    /// <summary>
    /// Disables every block that is not already in the chain.
    /// </summary>
    private void setAllDisable()
    {
        foreach (BaseBlock block in Blocks)
        {
            if (block.Linked)
            {
                continue;
            }

            block.EnableLink(false);
        }
    }

    #endregion

    #region Link Active

    /// <summary>
    /// Plays out a chain longer than one as a coroutine. A chain made only of the player block is
    /// cleared and the step is reported finished at once.
    /// </summary>
    public void StartLinkActive()
    {
        if (LinkedBlock.Count > 1)
        {
            StartCoroutine(LinkActive());
        }
        else
        {
            if (LinkedBlock.Count == 1)
            {
                if (LinkedBlock[0].MainType == BlockType.Player)
                {
                    LinkedBlock.Clear();
                    Player.ResumeCollNormal();
                    battleManager.FinishSubStep(ManagerName);
                }
            }
        }
    }

    /// <summary>
    /// Walks the chain from index 1. Each step may first run player-move buffs, which can stop the
    /// walk. An enemy is attacked: if it survives the walk stops there, and if it dies it may drop
    /// loot and the player may take its cell. Any other block must pass its activation check to be
    /// consumed and moved onto. At the end the chain is cleared and the step is reported finished.
    /// </summary>
    IEnumerator LinkActive()
    {
        battleManager.InitActive();

        //開始
        IEnumerable<PlayerBuff> bufflist = GameManager.Instance.PlayerInfo.Buffs.Where(t => t.Buff.ActiveOnPlayerMove);

        for (int i = 0; i < LinkedBlock.Count; i++)
        {
            if (i == 0)
            {
                continue;
            }

            if (bufflist.Count() > 0)
            {
                bool breakMove = false;
                float waitbuff=battleManager.PlayerActiveBuffBeforeMove(bufflist, out breakMove);
                yield return new WaitForSeconds(waitbuff);
                if (breakMove)
                {
                    break;
                }
            }

            LinkedBlock[i].WaitDestroy();

            if (LinkedBlock[i].MainType == BlockType.Enemy)
            {
                EnemyBaseBlock enemy = LinkedBlock[i] as EnemyBaseBlock;

                yield return StartCoroutine(Player.ReadyAttack(enemy));

                yield return StartCoroutine(battleManager.PlayerAttack(enemy));

                yield return StartCoroutine(Player.FinishAttack());

                // An enemy that survives the attack ends the chain.
                if (!enemy.Dead)
                {
                    //攻擊完成後要列入對象
                    LinkedBlock[i].ResumeCollNormal();
                    break;
                }
                else
                {
                    // A 1–100 roll at or below RewardRate drops a chest, so RewardRate 30 gives a
                    // 30% chance. Chest quality is Normal, Rare for elites and Epic for bosses.
                    int lootRate = Random.Range(1, 101);
                    if (lootRate <= enemy.RewardRate)
                    {
                        BlockQuality blockq = BlockQuality.Normal;

                        if (enemy.Enemyquality == EnemyQuality.Elite)
                        {
                            blockq = BlockQuality.Rare;
                        }
                        if (enemy.Enemyquality == EnemyQuality.Boss)
                        {
                            blockq = BlockQuality.Epic;
                        }
                        //掉戰利品
                        battleManager.AddNecessaryEvent(RewardChestPrefab, blockq);
                    }



                    //add switch
                    bool CanSwitch = true;

                    // The player swaps into the dead enemy's cell only if the enemy is within the
                    // previous chain block's SwitchRange on both axes. With SwitchRange 1, a
                    // diagonal neighbour still swaps.
                    float xrange = Mathf.Abs(Player.BattlePos.x - enemy.BattlePos.x);
                    float yrange = Mathf.Abs(Player.BattlePos.y - enemy.BattlePos.y);
                    if (xrange > LinkedBlock[i - 1].SwitchRange || yrange > LinkedBlock[i - 1].SwitchRange)
                    {
                        CanSwitch = false;
                    }

                    if (CanSwitch)
                    {
                        enemy.SwitchBattlePos(Player);
                    }
                    float destorytime = enemy.Kill();
                    //有攻擊死亡特效如動畫 先等過在移動
                    yield return new WaitForSeconds(destorytime);

                    //移動
                    if (CanSwitch)
                    {
                        Player.Move(LinkedBlock[i], Global.PlayerMoveSpeed);
                    }
                }
                yield return new WaitForSeconds(Global.PlayerMoveSpeed);
                //先檢查升級再刪除方塊
                battleManager.CheckExp(i, LinkedBlock[i].ActiveExp);
            }
            else
            {

                // Only Success or FinishMove blocks are consumed. Any other result ends the chain,
                // and FinishMove ends it after this block.
                if (LinkedBlock[i].CheckActiveResult() == BlockActiveResultType.Success ||
                    LinkedBlock[i].CheckActiveResult() == BlockActiveResultType.FinishMove)
                {
                    battleManager.ActiveBlock(LinkedBlock[i]);

                    //show some animationbefore active
                    LinkedBlock[i].ActivedAnimation(battleManager.UICanvas, BlockContainer);

                    float waitBeforeMove= LinkedBlock[i].ActiveWaitBeforeMove();
                    if (waitBeforeMove>0f)
                    {
                        yield return new WaitForSeconds(waitBeforeMove);
                    }
                    //移動
                    LinkedBlock[i].SwitchBattlePos(Player);
                    LinkedBlock[i].DestorySelf();
                    Player.Move(LinkedBlock[i], Global.PlayerMoveSpeed);
                    // The block leaves Blocks right away, but it is still read from LinkedBlock
                    // for its waits and level effect below.
                    Blocks.Remove(LinkedBlock[i]);
                    float waitBeforeNextStep = LinkedBlock[i].ActiveWaitBeforeNextStep();
                    // Waits at least Global.PlayerMoveSpeed so the move finishes before the next
                    // block.
                    if (waitBeforeNextStep > Global.PlayerMoveSpeed)
                    {
                        yield return new WaitForSeconds(waitBeforeNextStep);
                    }
                    else
                    {
                        yield return new WaitForSeconds(Global.PlayerMoveSpeed);
                    }
                    //先檢查升級再刪除方塊
                    RunLevelEffect(LinkedBlock[i], i);

                    if (LinkedBlock[i].CheckActiveResult() == BlockActiveResultType.FinishMove)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        LinkedBlock.Clear();
        battleManager.FinishSubStep(ManagerName);
    }

    /// <summary>
    /// Adds the block's experience, then rolls 1–100 chance bonuses from the player's level status:
    /// a coin block may give one extra coin, a defense block may heal 2 HP, and a potion may clear
    /// the first debuff that still has rounds left.
    /// </summary>
    private void RunLevelEffect(BaseBlock block, int index)
    {
        battleManager.CheckExp(index, block.ActiveExp);

        //Buff(Dwarf)
        if (block.MainType == BlockType.Coin)
        {
            if (GameManager.Instance.PlayerInfo.LvStatus.ExtraCoinChance > 0)
            {
                int extraCoinRate = Random.Range(1, 101);
                if (extraCoinRate <= GameManager.Instance.PlayerInfo.LvStatus.ExtraCoinChance)
                {
                    GameManager.Instance.PlayerInfo.AddCombatCoin(1, new AnimationConfig());
                    battleManager.ShowExtraCoin(block);
                }
            }
        }
        if (block.MainType == BlockType.Defense)
        {
            if (GameManager.Instance.PlayerInfo.LvStatus.HealOnShieldRate > 0)
            {
                int extraShieldRate = Random.Range(1, 101);
                if (extraShieldRate <= GameManager.Instance.PlayerInfo.LvStatus.HealOnShieldRate)
                {
                    GameManager.Instance.PlayerInfo.AddCombatHp(2, new AnimationConfig());
                    battleManager.ShowHealOnShield();
                }
            }
        }
        if (block.MainType == BlockType.Potion)
        {
            if (GameManager.Instance.PlayerInfo.Buffs.Count > 0)
            {
                if (GameManager.Instance.PlayerInfo.LvStatus.CleanseOnHealChance > 0)
                {
                    int extraShieldRate = Random.Range(1, 101);
                    if (extraShieldRate <= GameManager.Instance.PlayerInfo.LvStatus.CleanseOnHealChance)
                    {
                        var removedebuff = GameManager.Instance.PlayerInfo.Buffs.FirstOrDefault(t => t.Buff.Bufftype == BuffBase.BuffType.Debuff && t.Buff.CurrentRound>0);
                        if (removedebuff != null)
                        {
                            removedebuff.Buff.BuffClear();
                            GameManager.Instance.PlayerInfo.Buffs.Remove(removedebuff);
                            battleManager.ShowCleansing();
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region block step
    /// <summary>
    /// Runs the ready hook of every block flagged NeedStepReady. Blocks that disappear are removed
    /// and hidden. The step finishes after the longest delay, or at once when no block is flagged.
    /// </summary>
    public void BlockReady()
    {
        var readys= Blocks.Where(t => t.NeedStepReady == true).ToList();
        if (readys==null|| readys.Count() == 0)
        {
            battleManager.FinishSubStep(ManagerName);
            return;
        }
        float delay = 0f;
        foreach (BaseBlock block in readys)
        {
            if (block.NeedStepReady)
            {
                float runDelay = 0f;
                bool disappear = block.RunOnReady(ref runDelay);
                if (disappear)
                {
                    Blocks.Remove(block);
                    runDelay+= block.Hide(0f, true, true);
                }
                if (runDelay > delay)
                {
                    delay = runDelay;
                }
            }
        }

        // A tween from 0 to 1 over the delay serves only as a timer for the finish callback.
        LeanTween.value(gameObject, 0f, 1f, delay).setOnComplete(
            () =>
            {
                battleManager.FinishSubStep(ManagerName);
            });
    }

    /// <summary>
    /// Starts the enemy turn in ShowIndex order, or finishes at once when the board has no enemies.
    /// </summary>
    public void BlockRunning()
    {
        var enemyblock = Blocks.Where(t => t.MainType == BlockType.Enemy).OrderBy(t=>t.ShowIndex);
        if (enemyblock.Count() == 0)
        {
            battleManager.FinishSubStep(ManagerName);
        }
        else
        {
            EnemyStep(enemyblock);
        }
    }

    /// <summary>
    /// Registers each enemy as unfinished before starting its action with its turn index.
    /// Dictionary.Add throws on a repeated key, so enemy BlockKeys must be unique.
    /// </summary>
    public void EnemyStep(IOrderedEnumerable<BaseBlock> enemylist)
    {
        FinishedEnemyList = new Dictionary<string, bool>();
        int i = 0;
        foreach (BaseBlock block in enemylist)
        {
            EnemyBaseBlock enemy = block as EnemyBaseBlock;
            FinishedEnemyList.Add(block.BlockKey, false);
            enemy.StartAction(i, Player);
            i++;
        }
    }

    private void Enemyblock_OnWound(BaseBlock origin, BaseBlock target, WoundResultType woundResultType, int wound)
    {
        battleManager.ShowDamage(origin, target, woundResultType, wound);
    }

    private void Enemyblock_OnDodge(EnemyBaseBlock sender)
    {
        battleManager.ShowDodge(sender);
    }

    /// <summary>
    /// An enemy that ends its turn by moving is marked finished.
    /// </summary>
    private void Enemy_OnMoveOver(EnemyBaseBlock sender)
    {
        if (FinishedEnemyList.ContainsKey(sender.BlockKey))
        {
            FinishedEnemyList[sender.BlockKey] = true;
            checkEnemyOver(sender.BlockKey, "move over");
        }
    }

    private void Enemy_OnAttack(EnemyBaseBlock sender, int currentAP)
    {
        StartCoroutine(startEnemyAttack(sender, currentAP));
    }

    private void Enemyblock_OnDead(EnemyBaseBlock sender)
    {
        battleManager.KillEnemy(sender);
    }

    /// <summary>
    /// Runs the enemy's wind-up, the attack itself and the recovery in sequence before marking that
    /// enemy finished.
    /// </summary>
    private IEnumerator startEnemyAttack(EnemyBaseBlock sender, int currentAP)
    {
        //敵人動作
        yield return StartCoroutine(sender.ReadyAttack(Player));

        yield return StartCoroutine(battleManager.EnemyAttack(sender, currentAP));

        yield return StartCoroutine(sender.FinishAttack());

        if (FinishedEnemyList.ContainsKey(sender.BlockKey))
        {
            FinishedEnemyList[sender.BlockKey] = true;
            checkEnemyOver(sender.BlockKey, "attack over");
        }
    }

    /// <summary>
    /// Reports the turn finished only during the BlockRunning step and only once every registered
    /// enemy has been marked finished.
    /// </summary>
    private void checkEnemyOver(string lastfinishkey, string finishtype)
    {
        if (battleManager.CurrentStep == BattleManager.Step.BlockRunning)
        {
            var finishcheck = FinishedEnemyList.Where(t => t.Value == true);
            if (finishcheck.Count() == FinishedEnemyList.Count)
            {
                battleManager.FinishSubStep(ManagerName);
            }
        }
    }
    #endregion

    #region Bonfire
    /// <summary>
    /// Bricks laid over the board for the bonfire. They are kept here instead of in Blocks.
    /// </summary>
    private List<BaseBlock> bricklist = new List<BaseBlock>();

    private BaseBlock bonfire;

    /// <summary>
    /// Hides every block except the bonfire and the player and puts a brick in each of their cells,
    /// starting 0.05 s after that block's hide begins. Afterwards Blocks holds only the bonfire and
    /// the player. It indexes Blocks up to BattleXNum × BattleYNum, so Blocks must hold at least
    /// that many entries.
    /// </summary>
    public float StartBonfireEvent(BaseBlock block)
    {
        bricklist.Clear();

        //處理區塊
        float delay = 0f;
        bonfire = block;
        for (int i = 0; i < Global.BattleXNum * Global.BattleYNum; i++)
        {
            if (Blocks[i] != block && Blocks[i] != Player)
            {
                float waittime = Random.Range(0f, 0.5f);
                float x = Blocks[i].BattlePos.x;
                float y = Blocks[i].BattlePos.y;
                Blocks[i].Hide(waittime, true, true);
                BaseBlock brickcreate = (Instantiate(BrickPrefab) as GameObject).GetComponent<BaseBlock>();
                brickcreate.Init(waittime + 0.05f, battleManager, x, y, BlockContainer.transform);
                SetBlockAttr(ref brickcreate, x, y, false);
                if (waittime + 0.05f > delay)
                {
                    delay = waittime + 0.05f;
                }
                bricklist.Add(brickcreate);
            }
        }
        Blocks.Clear();
        Blocks.Add(block);
        Blocks.Add(Player);

        return delay;
    }

    /// <summary>
    /// Hides each bonfire brick with a random start of up to 0.5 s and returns 0.1.
    /// </summary>
    public float FinishBonfire()
    {
        //上回血

        float delay = 0f;
        //砌磚
        for (int i = 0; i < bricklist.Count; i++)
        {
            float waittime = Random.Range(0f, 0.5f);
            float x = bricklist[i].BattlePos.x;
            float y = bricklist[i].BattlePos.y;
            float hidewait = bricklist[i].Hide(waittime, true, false);
            if (hidewait > delay)
            {
                delay = hidewait;
            }
        }
        return 0.1f;
    }
    #endregion

    #region monobehavior
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    #endregion
}
