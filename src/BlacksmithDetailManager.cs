/*
 * Shows one block and one button per upgrade option, and writes the chosen upgrade level back into
 * the player's owned-block list. Init builds the panel: a mask, an Equiped slot for the base
 * block, and a DecideUpgrade slot for each entry in Block.UpgradeList, each wired to
 * Slotupgrade_OnUpgrade. Choosing an upgrade hides the buttons, plays a sound, then after 1.5
 * seconds raises OnClose and destroys the panel and mask. Back destroys them at once and raises
 * OnBack instead. Init must run first, because both exit paths use upgradeList and MaskInstance.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlacksmithDetailManager : MonoBehaviour {

    public delegate void ClickDelegate(BlacksmithDetailManager sender);
    public event ClickDelegate OnClose;
    public event ClickDelegate OnBack;

    BaseBlock Block;
    [SerializeField]
    private GameObject sourceContainer;
    [SerializeField]
    private GameObject selectionContainer;
    [SerializeField]
    private GameObject slotprefab;
    [SerializeField]
    private GameObject Mask2;
    [SerializeField]
    private AudioClip blcksmithClip;
    [SerializeField]
    private Button btnBack;
    private AudioSource Audio;
    private GameObject MaskInstance;
    private List<BlockRewardSlotManager> upgradeList;
    private int UpgradeCoin;
    // Use this for initialization
    public void Init(BaseBlock block, int upgradeCoin)
    {
        // Added at runtime so that Close has a source to play the blacksmith clip on.
        Audio = this.gameObject.AddComponent<AudioSource>();
        UpgradeCoin = upgradeCoin;
        // The mask is a separate object, not a child of this panel, so each exit path has to
        // destroy it explicitly.
        MaskInstance = Instantiate(Mask2);
        MaskInstance.transform.position = Vector3.zero;
        Block = block;
        // Resets the block to its base level before the source slot reads its name, description
        // and star state.
        Block.InfoInit(0);
        //LoadSource
        var slot=Instantiate(slotprefab).GetComponent<BlockRewardSlotManager>();
        slot.Init(Block, BlockRewardSlotManager.SlotType.Equiped, 0);
        slot.transform.SetParent(sourceContainer.transform);
        slot.transform.localScale = Vector3.one;
        slot.transform.localPosition = Vector3.zero;
        
        //LoadSelection
        upgradeList = new List<BlockRewardSlotManager>();
       foreach(var upgrade in Block.UpgradeList)
       {
           // Every slot shares the same Block reference. Each slot reads the block's text as its
           // Init runs, so the block is set to this upgrade first. After the loop the block is
           // left at the last upgrade's state.
           Block.InfoInit(upgrade.UpgradeNum);
           var s= Instantiate(slotprefab).GetComponent<BlockRewardSlotManager>();
           // Must be set before Init, because a DecideUpgrade slot reads UpgradeCoin in Init for
           // its label and its coin check.
           s.UpgradeCoin = UpgradeCoin;
           s.Init(Block, BlockRewardSlotManager.SlotType.DecideUpgrade, upgrade.UpgradeNum);
           s.transform.SetParent(selectionContainer.transform);
           s.transform.localScale = Vector3.one;
           s.transform.localPosition = Vector3.zero;
           s.OnDecideUpgrade += Slotupgrade_OnUpgrade;
           upgradeList.Add(s);
       }

       btnBack.onClick.AddListener(Back);
    }

    public void Back()
    {
        foreach(var slot in upgradeList)
        {
            slot.HideBtn();
        }
        Destroy(MaskInstance);
        // Unity defers Destroy to the end of the frame, so OnBack listeners still run while this
        // object exists.
        Destroy(this.gameObject);
        if (OnBack != null)
        {
            OnBack(this);
        }
    }

    /// <summary>
    /// currentUpgrade is the upgrade number the slot got in Init. For example, picking upgrade 2 of
    /// a Rare block sets BlockLv to 2 on the first RareBlocks entry with a matching BlockID. If no
    /// entry matches, or the quality is none of the three, player data stays unchanged.
    /// </summary>
    void Slotupgrade_OnUpgrade(BlockRewardSlotManager sender, BaseBlock block, string blockID, int currentUpgrade)
    {
        if (block.Quality == BlockQuality.Normal)
        {
            var blockList = GameManager.Instance.PlayerInfo.NormalBlocks.Find(t => t.BlockID == block.ID);
            if (blockList != null)
            {
                blockList.BlockLv = currentUpgrade;
            }
        }
        if (block.Quality == BlockQuality.Rare)
        {
            var blockList = GameManager.Instance.PlayerInfo.RareBlocks.Find(t => t.BlockID == block.ID);
            if (blockList != null)
            {
                blockList.BlockLv = currentUpgrade;
            }
        }
        if (block.Quality == BlockQuality.Epic)
        {
            var blockList = GameManager.Instance.PlayerInfo.EpicBlocks.Find(t => t.BlockID == block.ID);
            if (blockList != null)
            {
                blockList.BlockLv = currentUpgrade;
            }
        }

        foreach (var slot in upgradeList)
        {
            slot.HideBtn();
        }
        // Hiding Back stops it from destroying the panel during the 1.5-second wait that Close
        // runs.
        btnBack.gameObject.SetActive(false);
        StartCoroutine(Close());
    }


    IEnumerator Close()
    {
        AudioHelper.PlayOneShot(Audio, blcksmithClip, 1);
        // The delay lets the clip play before listeners are notified and the panel is destroyed.
        yield return new WaitForSeconds(1.5f);
        if (OnClose != null)
        {
            OnClose(this);
        }
        Destroy(MaskInstance);
        Destroy(this.gameObject);
    }

	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
