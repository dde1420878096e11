/*
 * Runs the modal events that interrupt a battle: block rewards, bonfire, blacksmith upgrade,
 * wishing fountain, training dummy and the two-step stage-win reward. Each Start method fades in a
 * shared dark mask, spawns a dialog prefab at y = 20 and slides it down to y = 0, then subscribes
 * to the dialog's OnOver event. The matching handler fades the mask out, slides the dialog back up
 * and, when that tween completes, destroys it and tells the BattleManager given to Init that the
 * event finished. Init must run before any event whose handler calls back into battleManager. The
 * stage-win flow raises OnWinRewardClose instead of calling FinishEvent.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleEventManager : MonoBehaviour
{
    private BattleManager battleManager;

    [SerializeField]
    private GameObject Mask;

    [SerializeField]
    private GameObject Mask2;

    [SerializeField]
    private GameObject RewardDialogPrefab;

    [SerializeField]
    private GameObject BonfireDialogPrefab;

    [SerializeField]
    private GameObject UpgradeDialogPrefab;

    [SerializeField]
    private StageRewardManager WinRewardResultPrefab;

    [SerializeField]
    private StageReward2Manager WinRewardResult2Prefab;

    [SerializeField]
    private GameObject TrainingDummyDialogPrefab;

    [SerializeField]
    private GameObject WishingFountionDialogPrefab;

    /// <summary>
    /// Holds the one mask created by ShowMask and destroyed by HideMask's fade-out, so it is shared
    /// by whichever event is open.
    /// </summary>
    GameObject MaskInstance;

    /// <summary>
    /// Key passed to battleManager.FinishEvent by each event that reports back, so the battle
    /// manager can tell which manager finished.
    /// </summary>
    public string ManagerName
    {
        get { return "BattleEventManager"; }
    }

    public void Init(BattleManager _battleManager)
    {
        this.battleManager = _battleManager;

    }

    /// <summary>
    /// Upgrades the requested quality by chance, picks up to three unowned blocks of the result,
    /// and shows them in a reward dialog that starts off-screen at y = 20 and slides in over 0.2 s.
    /// </summary>
    public void StartRewardEvent(BlockQuality quality)
    {
        ShowMask();
        var rewardQuality = SetRewardQuality(quality);
        var blocks = SetBlocksSelection(rewardQuality);
        GameObject rewardDialog = GameObject.Instantiate(RewardDialogPrefab);
        var rewardScript = rewardDialog.GetComponent<BlockRewardManager>();
        rewardScript.Init(rewardQuality, blocks, battleManager.CurrentGameLevel);
        rewardScript.OnOver += Script_OnRewardOver;
        rewardDialog.transform.position = new Vector3(0, 20);
        LeanTween.moveY(rewardDialog, 0, 0.2f);
    }

    /// <summary>
    /// Fades the mask immediately but reports FinishEvent only after the dialog has slid back out
    /// of view.
    /// </summary>
    void Script_OnRewardOver(BlockRewardManager sender)
    {
        HideMask();
        LeanTween.moveY(sender.gameObject, 20, 0.2f)
             .setOnComplete(() =>
             {
                 GameObject.Destroy(sender.gameObject, 0.5f);
                 battleManager.FinishEvent(ManagerName);
             });
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the roll is 1..100. For Normal
    /// input, 1 gives Epic (1%), 2..10 gives Rare (9%) and 11..100 stays Normal (90%). For Rare
    /// input, 1..30 gives Epic (30%). Epic input is returned unchanged.
    /// </summary>
    private BlockQuality SetRewardQuality(BlockQuality quality)
    {
        var result = BlockQuality.Normal;
        switch (quality)
        {
            case BlockQuality.Normal:
                int ram = UnityEngine.Random.Range(1, 100 + 1);
                if (ram <= 1)
                {
                    result = BlockQuality.Epic;
                }
                else if (ram <= 10)
                {
                    result = BlockQuality.Rare;
                }
                else
                {
                    result = BlockQuality.Normal;
                }
                break;
            case BlockQuality.Rare:
                int ram2 = UnityEngine.Random.Range(1, 100 + 1);
                if (ram2 <= 30)
                {
                    result = BlockQuality.Epic;
                }
                else
                {
                    result = BlockQuality.Rare;
                }
                break;
            case BlockQuality.Epic:
                result = BlockQuality.Epic;
                break;
        }
        return result;
    }

    /// <summary>
    /// Shuffles the block ids of the given quality by sorting on fresh Guids, then takes the first
    /// three that the player does not already own. If fewer than three unowned ids exist, the
    /// remaining array slots stay null.
    /// </summary>
    private BaseBlock[] SetBlocksSelection(BlockQuality quality)
    {

        BaseBlock[] blocks = new BaseBlock[3];
        string[] blockIds = new string[3];
        int index = 0;
        List<string> names = null;
        List<PlayerOwnedBlock> ownBlockNames = null;
        switch (quality)
        {
            case BlockQuality.Normal:
                names = Global.AllNormalBlockList.OrderBy(x => Guid.NewGuid()).ToList();
                ownBlockNames = GameManager.Instance.PlayerInfo.NormalBlocks;
                break;
            case BlockQuality.Rare:
                names = Global.AllRareBlockList.OrderBy(x => Guid.NewGuid()).ToList();
                ownBlockNames = GameManager.Instance.PlayerInfo.RareBlocks;
                break;
            case BlockQuality.Epic:
                names = Global.AllEpicBlockList.OrderBy(x => Guid.NewGuid()).ToList();
                ownBlockNames = GameManager.Instance.PlayerInfo.EpicBlocks;
                break;
        }

        // Flattens the owned blocks to their ids so they can be compared with the string names.
        var ownedNames = new List<string>();
        foreach (var ownBlock in ownBlockNames)
        {
            ownedNames.Add(ownBlock.BlockID);
        }

        for (int i = 0; i < names.Count; i++)
        {
            var name = names[i];
        
            // blockIds begins as three nulls and fills in order, so this check skips ids already
            // picked in this call.
            if (!blockIds.Contains(name))
            {
                if (!ownedNames.Contains(name))
                {
                    var block = BlockHelper.GetBlockPrefabByID(name, GameManager.Instance.PlayerInfo.Playerclass) as GameObject;
                    blocks[index] = block.GetComponent<BaseBlock>();
                    blockIds[index] = names[i];
                    index++;
                    // Stops once all three slots are filled; blockIds and blocks share this index.
                    if (index == 3)
                    {
                        break;
                    }
                }
            }
        }
        return blocks;
    }

    /// <summary>
    /// Delays the bonfire dialog through a coroutine so the caller is not blocked.
    /// </summary>
    public void StartBonfire(float delay)
    {
        StartCoroutine(bonfire(delay));
    }

    private IEnumerator bonfire(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowMask();

        var bonfire = GameObject.Instantiate(BonfireDialogPrefab);
        bonfire.transform.position = new Vector3(0, 20);

        BonfireEventManager script = bonfire.GetComponent<BonfireEventManager>();
        script.OnOver += Script_OnBonfireOver;
        LeanTween.moveY(bonfire, 0, 0.2f);
    }

    /// <summary>
    /// FinishBonfireEvent returns a wait time. A LeanTween value tween from 0 to 1 on this object
    /// serves as a timer of that length, and FinishEvent is called when it completes. For example,
    /// a return of 1.5 reports the event 1.5 s after the dialog has slid out.
    /// </summary>
    void Script_OnBonfireOver(BonfireEventManager sender)
    {
        HideMask();
        LeanTween
            .moveY(sender.gameObject, 20, 0.2f)
            .setOnComplete(() =>
            {
                float delay = battleManager.FinishBonfireEvent();
                LeanTween
                    .value(gameObject, 0, 1, delay)
                    .setOnUpdate((float val) =>
                    {
                    })
                    .setOnComplete(() =>
                    {
                        battleManager.FinishEvent(ManagerName);
                    });
                GameObject.Destroy(sender.gameObject, 0.5f);
            });
    }

    /// <summary>
    /// The blacksmith script is initialised before it is subscribed to and before it slides in.
    /// </summary>
    public void StartUpgrade()
    {
        ShowMask();

        var upgrade = GameObject.Instantiate(UpgradeDialogPrefab);
        upgrade.transform.position = new Vector3(0, 20);

        BlacksmithEventManager script = upgrade.GetComponent<BlacksmithEventManager>();
        script.Init();
        script.OnOver += Script_OnOver;
        LeanTween.moveY(upgrade, 0, 0.2f);
    }

    /// <summary>
    /// Here FinishEvent runs before the dialog is scheduled for destruction. The 0.5 s Destroy
    /// delay means the object still exists during that call.
    /// </summary>
    void Script_OnOver(BlacksmithEventManager sender)
    {
        HideMask();

        LeanTween
              .moveY(sender.gameObject, 20, 0.2f)
              .setOnComplete(() =>
              {
                  battleManager.FinishEvent(ManagerName);
                  GameObject.Destroy(sender.gameObject, 0.5f);
              });
    }

    /// <summary>
    /// Raised after the second stage-win dialog has slid away. It is the only completion signal of
    /// the win flow, which never calls FinishEvent.
    /// </summary>
    public delegate void WinRewardDelegate();

    public event WinRewardDelegate OnWinRewardClose;

    /// <summary>
    /// The first stage of the win reward. The mask stays up through both stages and is hidden only
    /// by Reward2_OnOver.
    /// </summary>
    public void WinReward()
    {
        ShowMask();
        var go = GameObject.Instantiate(WinRewardResultPrefab).GetComponent<StageRewardManager>();
        go.transform.position = new Vector3(0, 20);
        go.Init();
        go.OnOver += WinReward_OnOver;
        LeanTween.moveY(go.gameObject, 0, 0.3f);
    }

    /// <summary>
    /// Swaps dialogs by squashing the first to zero height in 0.1 s, then creating the second at
    /// the origin with scale (1, 0) and growing it to full height in 0.1 s.
    /// </summary>
    void WinReward_OnOver(StageRewardManager sender)
    {
        LeanTween
            .scaleY(sender.gameObject, 0, 0.1f)
            .setOnComplete(() =>
            {
                GameObject.Destroy(sender.gameObject, 0.5f);
                var secondDialog = GameObject.Instantiate(WinRewardResult2Prefab).GetComponent<StageReward2Manager>();
                secondDialog.Init();
                secondDialog.transform.position = new Vector3(0, 0);
                secondDialog.transform.localScale = new Vector3(1, 0);
                secondDialog.OnOver += Reward2_OnOver;
                LeanTween
                .scaleY(secondDialog.gameObject, 1, 0.1f);
            });
    }

    /// <summary>
    /// Unsubscribes before the slide-out so a repeated OnOver from this dialog does not run the
    /// close sequence twice.
    /// </summary>
    void Reward2_OnOver(StageReward2Manager sender)
    {
        sender.OnOver -= Reward2_OnOver;
        HideMask();

        LeanTween
             .moveY(sender.gameObject, 20, 0.2f)
             .setOnComplete(() =>
             {
                 if (OnWinRewardClose != null)
                 {
                     OnWinRewardClose();
                 }
                 GameObject.Destroy(sender.gameObject, 0.5f);
             });
    }

    /// <summary>
    /// Same open sequence as the other events. The fountain script needs no Init call here.
    /// </summary>
    public void StartWishingFountion()
    {

        ShowMask();

        var wishingFountion = GameObject.Instantiate(WishingFountionDialogPrefab);
        wishingFountion.transform.position = new Vector3(0, 20);

        WishingFountionEventManager script = wishingFountion.GetComponent<WishingFountionEventManager>();
        script.OnOver += WishFountionOver;
        LeanTween.moveY(wishingFountion, 0, 0.2f);
    }

    void WishFountionOver(WishingFountionEventManager sender)
    {
        HideMask();

        LeanTween
             .moveY(sender.gameObject, 20, 0.2f)
             .setOnComplete(() =>
             {
                 GameObject.Destroy(sender.gameObject, 0.5f);
                 battleManager.FinishEvent(ManagerName);
             });
    }


    /// <summary>
    /// Opens the training dummy dialog in the same way as the fountain. Its handler below also
    /// reports through FinishEvent.
    /// </summary>
    public void StartTrainingDummy()
    {
        ShowMask();

        var trainingDummy = GameObject.Instantiate(TrainingDummyDialogPrefab);
        trainingDummy.transform.position = new Vector3(0, 20);

        TrainingDummyEventManager script = trainingDummy.GetComponent<TrainingDummyEventManager>();
        script.OnOver += TrainingDummyOver;
        LeanTween.moveY(trainingDummy, 0, 0.2f);
    }

    void TrainingDummyOver(TrainingDummyEventManager sender)
    {
        HideMask();

        LeanTween
              .moveY(sender.gameObject, 20, 0.2f)
              .setOnComplete(() =>
              {
                  GameObject.Destroy(sender.gameObject, 0.5f);
                  battleManager.FinishEvent(ManagerName);
              });
    }

    /// <summary>
    /// Creates a new mask at the origin and fades its alpha from 0 to 0.8 over 0.2 s. The tween is
    /// owned by this component's object, not the mask.
    /// </summary>
    private void ShowMask()
    {
        MaskInstance = GameObject.Instantiate(Mask);
        MaskInstance.transform.position = Vector3.zero;
        var sprite = MaskInstance.GetComponent<SpriteRenderer>();
        sprite.color = new Color(0, 0, 0, 0);
        LeanTween
        .value(gameObject, new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.8f), 0.2f)
        .setOnUpdate((Color val) =>
        {
            sprite.color = val;
        });
    }

    /// <summary>
    /// Returns early when no mask exists or when this object is already destroyed; Unity's == null
    /// is true for destroyed objects. Otherwise it fades alpha from 0.8 to 0 over 0.2 s and
    /// destroys the mask when the fade completes.
    /// </summary>
    private void HideMask()
    {
        if (MaskInstance == null || this.gameObject == null)
        {
            return;
        }

        var sprite = MaskInstance.GetComponent<SpriteRenderer>();
        if (sprite == null)
        {
            return;
        }

        sprite.color = new Color(0, 0, 0, 0);
        LeanTween
        .value(gameObject, new Color(0, 0, 0, 0.8f), new Color(0, 0, 0, 0), 0.2f)
        .setOnUpdate((Color val) =>
        {
            // Guards each frame in case the mask's renderer is destroyed before the fade ends.
            if (sprite != null)
            {
                sprite.color = val;
            }
        })
        .setOnComplete(() =>
        {
            GameObject.Destroy(MaskInstance);
        });
    }
}
