/*
 * Runs an epic-block reward screen. Init builds up to three random selectable blocks and one slot
 * per unlocked epic equipment slot, then wires the skip button. Picking a selection (Slot_OnPick)
 * stores it in SelectBlock, removes the other choices and reveals buttons on the equipped slots.
 * Choosing an empty slot (Slot_OnPlace) adds the block; choosing a filled one (Slot_OnReplace)
 * swaps it for the picked block. Both animate the pick onto the slot and raise OnOver when the
 * move finishes. A pick must come before a place or replace, since those handlers read
 * SelectBlock.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Common = Assets.Script.Common;

public class StageRewardManager : MonoBehaviour
{
    [SerializeField]
    private GameObject SelectionContainer;
    [SerializeField]
    private GameObject Container;
    [SerializeField]
    private GameObject SlotPrefab;
    [SerializeField]
    private Text selecttext;
    [SerializeField]
    private Text equipedtext;
    [SerializeField]
    private GameObject SelectedBorder;
    [SerializeField]
    private Button btnskip;

    /// <summary>
    /// The selection slot chosen in Slot_OnPick. The place and replace handlers move it and read
    /// its BlockID.
    /// </summary>
    private BlockRewardSlotManager SelectBlock;
    private static Func<string, System.Guid> ns;

    /// <summary>
    /// The selection slots, used to discard the unpicked choices.
    /// </summary>
    private List<BlockRewardSlotManager> selectlist = new List<BlockRewardSlotManager>();
    /// <summary>
    /// The equipped slots, used to show or hide their action buttons as a group.
    /// </summary>
    private List<BlockRewardSlotManager> equipedlist = new List<BlockRewardSlotManager>();
    public void Init()
    {
        SetSelection();
        SetEquiment();
        selecttext.font = Local.GetFont();
        equipedtext.font = Local.GetFont();
        btnskip.onClick.AddListener(Skip);
    }

    void Skip()
    {
        if (OnOver != null) OnOver(this);
    }

    /// <summary>
    /// Shuffles all epic block IDs by ordering on fresh Guids, then takes the first three that are
    /// neither already chosen nor owned by the player. With fewer eligible IDs, key stays below 3
    /// and only that many slots are built.
    /// </summary>
    private void SetSelection()
    {
        BaseBlock[] ary = new BaseBlock[3];
        var ids = new string[3];
        int key = 0;
        var epiclist = Common.Global.AllEpicBlockList.OrderBy(x => System.Guid.NewGuid()).ToList<string>();
        var excludelist = GameManager.Instance.PlayerInfo.EpicBlocks;
        List<string> excludestrlist = new List<string>();
        foreach (var a in excludelist)
        {
            excludestrlist.Add(a.BlockID);
        }
        for (int i = 0; i < epiclist.Count; i++)
        {
            // ids starts as three nulls, so this check catches only duplicates in the shuffled
            // list.
            if (ids.Contains(epiclist[i]))
                continue;
            if (excludestrlist.Contains(epiclist[i]))
                continue;
            GameObject block = BlockHelper.GetBlockPrefabByID(epiclist[i], GameManager.Instance.PlayerInfo.Playerclass) as GameObject;
            // ary holds the BaseBlock component of each block prefab, not a scene instance.
            // InfoInit is then called on that prefab component.
            ary[key] = block.GetComponent<BaseBlock>();
            ids[key] = epiclist[i];
            key++;
            if (key == 3) break;
        }
        for (int i = 0; i < key; i++)
        {
            BaseBlock bb = ((GameObject)ary[i].gameObject).GetComponent<BaseBlock>();
            bb.InfoInit();
            BlockRewardSlotManager sm = GameObject.Instantiate(SlotPrefab).GetComponent<BlockRewardSlotManager>();
            sm.Init(bb, BlockRewardSlotManager.SlotType.Selection);
            sm.transform.SetParent(SelectionContainer.transform);
            sm.transform.localScale = new Vector3(0.9f, 0.9f);
            sm.OnPick += Slot_OnPick;
            selectlist.Add(sm);
        }
    }

    /// <summary>
    /// Builds one slot for each of the player's CurrentEpicSlot slots. For example, 3 slots with 2
    /// owned blocks gives two filled Replace slots and one empty Place slot. Owned blocks beyond
    /// the slot count are not shown.
    /// </summary>
    private void SetEquiment()
    {
        int number = 0;
        List<PlayerOwnedBlock> blocks =new List<PlayerOwnedBlock>();  
        number = GameManager.Instance.PlayerInfo.CurrentEpicSlot;
        blocks = GameManager.Instance.PlayerInfo.EpicBlocks;
        // Zero or a negative slot count leaves the equipped area empty, so only Skip can end the
        // screen.
        if (number > 0)
        {
            for (int i = 0; i < number; i++)
            {
                if (i < blocks.Count)
                {
                    var pb = blocks[i];                 
                    BaseBlock block = ((GameObject)pb.BlockPrefab).GetComponent<BaseBlock>();
                    block.InfoInit();
                    BlockRewardSlotManager sm = GameObject.Instantiate(SlotPrefab).GetComponent<BlockRewardSlotManager>();
                    sm.Init(block, BlockRewardSlotManager.SlotType.Equiped);
                    sm.transform.SetParent(Container.transform);
                    sm.transform.localScale = new Vector3(0.9f, 0.9f);
                    sm.OnReplace += Slot_OnReplace;
                    equipedlist.Add(sm);
                }else
                {
                    BlockRewardSlotManager sm = GameObject.Instantiate(SlotPrefab).GetComponent<BlockRewardSlotManager>();
                    sm.Init(null, BlockRewardSlotManager.SlotType.Equiped);                    
                    sm.transform.SetParent(Container.transform);
                    // Empty slots keep full scale, while filled slots and selections use 0.9.
                    sm.transform.localScale = Vector3.one;
                    sm.OnPlace += Slot_OnPlace;
                    equipedlist.Add(sm);
                }
            }
        }
    }

    public delegate void StatusChangeDelegate(StageRewardManager sender);
    public event StatusChangeDelegate OnOver;

    /// <summary>
    /// Runs after a pick, when the player chooses an empty equipped slot. Hiding every slot button
    /// blocks a second placement, and OnOver waits for the 0.2s move of the picked block to finish.
    /// </summary>
    private void Slot_OnPlace(BlockRewardSlotManager sender, BaseBlock block,string blockkey, int currentUpgrade)
    {
        SelectedBorder.gameObject.SetActive(false);
        var p = sender.transform.position;
        LeanTween.move(SelectBlock.gameObject, p, 0.2f).setOnComplete(() =>
        {
            if (OnOver != null) OnOver(this);
        });
        for (int i = 0; i < equipedlist.Count; i++) equipedlist[i].HideBtn();
        sender.DestroySelf();

        GameManager.Instance.PlayerInfo.AddBlock(SelectBlock.BlockID);
    }

    /// <summary>
    /// Same flow as Slot_OnPlace, but the block is exchanged: the slot's existing block ID is
    /// replaced by the picked one in PlayerInfo.
    /// </summary>
    private void Slot_OnReplace(BlockRewardSlotManager sender, BaseBlock block,string blockkey, int currentUpgrade)
    {
        SelectedBorder.gameObject.SetActive(false);

        var p = sender.transform.position;
        LeanTween.move(SelectBlock.gameObject, p, 0.2f).setOnComplete(() =>
        {
            if (OnOver != null) OnOver(this);
        });
        for (int i = 0; i < equipedlist.Count; i++) equipedlist[i].HideBtn();
        sender.DestroySelf();

        GameManager.Instance.PlayerInfo.ChangeBlock(sender.BlockID, SelectBlock.BlockID);
    }

    /// <summary>
    /// Keeps the clicked selection by comparing BlockIDs with blockkey and destroys the rest. It
    /// then shows the equipped-slot buttons and frames the pick with SelectedBorder.
    /// </summary>
    private void Slot_OnPick(BlockRewardSlotManager sender, BaseBlock block,string blockkey, int currentUpgrade)
    {
        SelectBlock = sender;
        for (int i = 0; i < selectlist.Count; i++)
            if (selectlist[i].BlockID != blockkey)
                selectlist[i].DestroySelf();

        for (int i = 0; i < equipedlist.Count; i++) equipedlist[i].ShowBtn();
        SelectedBorder.gameObject.SetActive(true);
        SelectedBorder.transform.position = sender.transform.position;

        selecttext.text = Common.Local.GetCommonText(Common.CommonText.Selected);
        equipedtext.text = Common.Local.GetCommonText(Common.CommonText.ReplaceSelect);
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
