/*
 * Offers reward blocks of one quality. The player picks one, then either places it in an empty
 * slot or replaces an owned block of that quality. Init builds a Selection slot for each offered
 * block, and Equiped slots up to the player's slot count for that quality: filled ones for owned
 * blocks, then empty ones. Picking removes the other offers, stores the pick in SelectBlock and
 * reveals the equipped buttons. For Normal quality, each button is enabled only if the swap keeps
 * enough distinct main types. Place and Replace update player data, animate the pick into the slot
 * and raise OnOver when the move ends; Skip raises OnOver at once.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlockRewardManager : MonoBehaviour {

    public delegate void StatusChangeDelegate(BlockRewardManager sender);
    public event StatusChangeDelegate OnOver;

    BlockQuality RewardQuality;
    [SerializeField]
    GameObject SelectionContainer;
    [SerializeField]
    GameObject Container;
    [SerializeField]
    GameObject SlotPrefab;

    [SerializeField]
    private Text selecttext;
    [SerializeField]
    private Text equipedtext;
    [SerializeField]
    private GameObject SelectedBorder;
    [SerializeField]
    private Button btnskip;

    BaseBlock[] rewardBlocks;
    int GameLevel;

    BlockRewardSlotManager SelectBlock;
    List<BlockRewardSlotManager> selectlist=new List<BlockRewardSlotManager>();
    List<BlockRewardSlotManager> equipedlist=new List<BlockRewardSlotManager>();
    /// <summary>
    /// RewardQuality must be set before SetEquiment, which switches on it. GameLevel is set last,
    /// but it is only read when a pick is clicked.
    /// </summary>
    public void Init(BlockQuality quality, BaseBlock[] blocks, int gameLevel)
    {
        RewardQuality = quality;
        rewardBlocks = blocks;
        SetSelection(blocks);
        SetEquiment();
        selecttext.font = Local.GetFont();
        equipedtext.font = Local.GetFont();
        btnskip.onClick.AddListener(Skip);
        GameLevel = gameLevel;
    }

    void Skip()
    {
        if (OnOver != null)
        {
            OnOver(this);
        }
    }

    void SetSelection(BaseBlock[] blocks)
    {
        for (int i = 0; i < blocks.Length; i++)
        {
            // The slot is built from the component on the offered block's own object, after
            // resetting it to level 0.
            var blockPrefab = blocks[i].gameObject;
            var b = blockPrefab.GetComponent<BaseBlock>();       
            b.InfoInit(0);
            var slot = Instantiate(SlotPrefab).GetComponent<BlockRewardSlotManager>();
            slot.Init(b, BlockRewardSlotManager.SlotType.Selection, 0);
            
            slot.transform.SetParent(SelectionContainer.transform);
            slot.transform.localScale = new Vector3(0.9f, 0.9f);
            //设置点击事件
            slot.OnPick += Slot_OnPick;
            selectlist.Add(slot);
        }
    }
    void SetEquiment()
    {
        // For a quality outside the three cases, num stays 0 and no equipped slots are built.
        int num = 0;
        List<PlayerOwnedBlock> blocklist=new List<PlayerOwnedBlock>();
        switch (RewardQuality)
        {
            case BlockQuality.Normal:
                num = GameManager.Instance.PlayerInfo.CurrentNormalSlot;
                blocklist = GameManager.Instance.PlayerInfo.NormalBlocks;
                break;
            case BlockQuality.Rare:
                num = GameManager.Instance.PlayerInfo.CurrentRareSlot;
                blocklist = GameManager.Instance.PlayerInfo.RareBlocks;
                break;
            case BlockQuality.Epic:
                num = GameManager.Instance.PlayerInfo.CurrentEpicSlot;
                 blocklist = GameManager.Instance.PlayerInfo.EpicBlocks;
                break;
        }
     
        if (num > 0)
        {
            
            
            for (int i = 0; i < num; i++)
            {
                // For example, with 3 slots and 2 owned blocks, this builds two filled slots with
                // Replace and one empty slot with Place.
                if (i < blocklist.Count)
                {
                    var b = (blocklist[i].BlockPrefab as GameObject).GetComponent<BaseBlock>();
                    // The slot shows the owned level set here through InfoInit; the slot's own
                    // CurrentUpgrade is passed as 0.
                    b.InfoInit(blocklist[i].BlockLv);
                    var slot = Instantiate(SlotPrefab).GetComponent<BlockRewardSlotManager>();
                    slot.Init(b, BlockRewardSlotManager.SlotType.Equiped, 0);
                    slot.transform.SetParent(Container.transform);
                    slot.transform.localScale = new Vector3(0.9f, 0.9f);
                    slot.OnReplace += Slot_OnReplace;
                    equipedlist.Add(slot);
                }
                else
                {
                    //没有被占用
                    var slot = Instantiate(SlotPrefab).GetComponent<BlockRewardSlotManager>();
                    slot.Init(null, BlockRewardSlotManager.SlotType.Equiped, 0);
                    slot.transform.SetParent(Container.transform);
                    slot.transform.localScale = new Vector3(0.9f, 0.9f);
                    slot.OnPlace += Slot_OnPlace; 
                    equipedlist.Add(slot);
                }
            }
        }
    }

    /// <summary>
    /// Relies on SelectBlock set by Slot_OnPick. Equipped buttons start collapsed and are revealed
    /// only by a pick.
    /// </summary>
    void Slot_OnPlace(BlockRewardSlotManager sender, BaseBlock block, string blockkey, int currentUpgrade)
    {
        SelectedBorder.gameObject.SetActive(false);
        var pos = sender.transform.position;
        LeanTween.move(SelectBlock.gameObject, pos, 0.2f).setOnComplete(() =>
        {
            if (OnOver != null)
            {
                OnOver(this);
            }
        });
        for (int i = 0; i < equipedlist.Count; i++)
        {
            equipedlist[i].HideBtn();
        }
        // DestroySelf only shrinks the slot, so its position read above is still valid.
        sender.DestroySelf();
        GameManager.Instance.PlayerInfo.AddBlock(SelectBlock.BlockID);

    }

    /// <summary>
    /// ChangeBlock receives the replaced slot's BlockID first and the picked block's ID second.
    /// </summary>
    void Slot_OnReplace(BlockRewardSlotManager sender, BaseBlock block, string blockkey, int currentUpgrade)
    {       
        SelectedBorder.gameObject.SetActive(false);
            var pos = sender.transform.position;
            LeanTween.move(SelectBlock.gameObject, pos, 0.2f).setOnComplete(() =>
            {
                if (OnOver != null)
                {
                    OnOver(this);
                }
            });
            for (int i = 0; i < equipedlist.Count; i++)
            {
                equipedlist[i].HideBtn();
            }
            sender.DestroySelf();
            GameManager.Instance.PlayerInfo.ChangeBlock(sender.BlockID, SelectBlock.BlockID);
        
    }
    void Slot_OnPick(BlockRewardSlotManager sender, BaseBlock block, string blockkey, int currentUpgrade)
    {
        // Normal blocks need 3 distinct main types at GameLevel 0 or below, and 4 from GameLevel
        // 1.
        var targetCount = 3;
        if(GameLevel >= 1)
        {
            targetCount = 4;
        }
        SelectBlock = sender;
        for (int i = 0; i < selectlist.Count; i++)
        {
            // Matching is by BlockID, so any offer with the same ID as the pick stays visible as
            // well.
            if (selectlist[i].BlockID != blockkey)
            {
                selectlist[i].DestroySelf();
            }
        }

        if(block.Quality==BlockQuality.Normal)
        {
            for(int i=0;i<equipedlist.Count;i++)
            {
                var canRemove= CheckTypeRemove(targetCount, equipedlist[i], sender,equipedlist);
                if(canRemove)
                {
                    equipedlist[i].ShowBtn();
                }
                else
                {
                    // This slot's button is shown greyed out, with its click listeners removed.
                    equipedlist[i].ShowNotReplaceBtn();
                }
            }
        
        }
        else
        {
            // Rare and Epic rewards skip the type check, so every equipped slot can take the pick.
            for (int i = 0; i < equipedlist.Count; i++)
            {
                equipedlist[i].ShowBtn();
            }
        }

        SelectedBorder.gameObject.SetActive(true);
        SelectedBorder.transform.position = sender.transform.position;
        selecttext.text = Local.GetCommonText(CommonText.Selected);
        equipedtext.text = Local.GetCommonText(CommonText.ReplaceSelect);
            
    }

    /// <summary>
    /// Counts the distinct main types among the other non-empty slots, adds the new block's type,
    /// and allows the swap if the count reaches typeNum. An empty target is always allowed. Example
    /// with typeNum 3, slots Attack, Attack, Defense, Coin and a new Attack block: replacing the
    /// first Attack leaves Attack, Defense and Coin, so 3 types and true. Replacing Defense leaves
    /// Attack and Coin, so 2 types and false.
    /// </summary>
    private bool CheckTypeRemove(int typeNum,BlockRewardSlotManager target, BlockRewardSlotManager newTarget,List<BlockRewardSlotManager> list)
    {
        if(target.block==null)
        {
            return true;
        }
        List<BlockType> types = new List<BlockType>();
        foreach (var l in list)
        {
            // Null entries and empty slots add no type.
            if (l == null || l.block == null)
            {
                continue;
            }
            if (l != target)
            {
                if (!types.Contains(l.block.MainType))
                {
                    types.Add(l.block.MainType);
                }
            }
        }
        if (!types.Contains(newTarget.block.MainType))
        {
            types.Add(newTarget.block.MainType);
        }
        if (types.Count >= typeNum)
        {
            return true;
        }
        return false;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
