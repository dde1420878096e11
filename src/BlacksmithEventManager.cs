/*
 * Lists the owned blocks still at level 0 as upgrade candidates, and opens a
 * BlacksmithDetailManager for the one the player selects. Init fills the container with
 * Upgrade-type slots in this order: normal, then rare, then epic. Selecting a slot hides this
 * panel by scaling it to zero and creates the detail panel, passing the slot's coin cost. The
 * detail's OnBack restores the scale; its OnClose does the same as the close button: it raises
 * OnOver and plays the close clip. Start and both close paths use an AudioSource expected on this
 * same GameObject.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.UI;

public class BlacksmithEventManager : MonoBehaviour {

    public delegate void StatusChangeDelegate(BlacksmithEventManager sender);
    public event StatusChangeDelegate OnOver;
    [SerializeField]
    private GameObject container;
    [SerializeField]
    private GameObject slotprefab;
    [SerializeField]
    private GameObject detailPrefab;
    [SerializeField]
    private Button btnclose;
    [SerializeField]
    private AudioClip openClip;
    [SerializeField]
    private AudioClip closeClip;

    public void Init()
    {
        LoadBlock();
        btnclose.onClick.AddListener(close);
    }
    /// <summary>
    /// Only entries with BlockLv 0 get a slot. If every owned block is already upgraded, the
    /// container stays empty.
    /// </summary>
    private void LoadBlock()
    {
        foreach (var block in GameManager.Instance.PlayerInfo.NormalBlocks)
        { 
            if (block.BlockLv == 0)
            {
                LoadSlot(block);
            }
        }
        foreach (var block in GameManager.Instance.PlayerInfo.RareBlocks)
        {
                if (block.BlockLv == 0)
                {
                    LoadSlot(block);
                }
        }
        foreach (var block in GameManager.Instance.PlayerInfo.EpicBlocks)
        {
            if (block.BlockLv == 0)
            {
                LoadSlot(block);
            }

        }
    }

    private void LoadSlot(PlayerOwnedBlock b)
    {
        
        // With no Blacksmith entry in BuildingList, the cost is looked up for level 0.
        var level = 0;
        if (GameManager.Instance.UserInfo.BuildingList.ContainsKey(BuildingType.Blacksmith))
        {
            level = GameManager.Instance.UserInfo.BuildingList[BuildingType.Blacksmith];
        }
       var upgradeCoin= GameManager.Instance.PlayerInfo.GetUpgradeCoin(level);

        // GetComponent runs on the stored prefab itself, so InfoInit(0) changes the prefab's own
        // BaseBlock component.
        var newblock = (b.BlockPrefab as GameObject).GetComponent<BaseBlock>();
        newblock.InfoInit(0);
        var bs = Instantiate(slotprefab).GetComponent<BlockRewardSlotManager>();
        // Set before Init so the slot holds the cost it will later hand to the detail panel.
        bs.UpgradeCoin = upgradeCoin;
        bs.Init(newblock, BlockRewardSlotManager.SlotType.Upgrade, 0);
        bs.transform.SetParent(container.transform);
        bs.transform.localScale = Vector3.one;
        bs.OnUpgrade +=  Slot_OnUpgrade;
    }

   void Slot_OnUpgrade(BlockRewardSlotManager sender, BaseBlock block, string blockID, int currentUpgrade)
    {
          // Scaling to zero hides the panel but keeps it alive, so it still receives the detail
          // panel's OnBack and OnClose callbacks.
          transform.localScale=Vector3.zero;
            var detail = Instantiate(detailPrefab).GetComponent<BlacksmithDetailManager>();
            detail.Init(block, sender.UpgradeCoin);
            detail.OnClose += Detail_OnClose;
            detail.OnBack += Detail_OnBack;
    }

   void Detail_OnBack(BlacksmithDetailManager sender)
   {
       transform.localScale=Vector3.one;
   }

   /// <summary>
   /// The scale is not restored here, so the panel stays hidden after a completed upgrade; what
   /// follows is left to OnOver listeners.
   /// </summary>
   void Detail_OnClose(BlacksmithDetailManager sender)
   {
       if (OnOver != null)
       {
           OnOver(this);
       }

       var audio = GetComponent<AudioSource>();
       AudioHelper.PlayOneShot(audio, closeClip, 1);
   }
   void close()
   {
       if (OnOver != null)
       {
           OnOver(this);
       }

       var audio = GetComponent<AudioSource>();
       AudioHelper.PlayOneShot(audio, closeClip, 1);
   }

	// Use this for initialization
	void Start () {

        var audio = GetComponent<AudioSource>();
        AudioHelper.PlayOneShot(audio, openClip, 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
