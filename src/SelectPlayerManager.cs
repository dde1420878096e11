/*
 * Drives the character-select menu. It grows the menu entries into view, routes each button to a
 * scene change, and hosts a battle-ready panel for the Dwarf. Choosing the Dwarf creates a new
 * player, after a confirmation when a running game exists. Without a WoodHouse the game is saved
 * and the battle scene loads at once; otherwise the panel slides in and saving waits for its start
 * event. Panel events refresh the coin display, show block details over a second mask, or close
 * back to the menu. Main buttons are disabled on every choice and re-enabled only when a dialog or
 * panel is cancelled.
 */
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.UI;

public class SelectPlayerManager : MonoBehaviour
{

    [SerializeField]
    private GameObject Dwarf;
    [SerializeField]
    private GameObject Princess;
    [SerializeField]
    private GameObject building;
    [SerializeField]
    private GameObject collection;
    [SerializeField]
    private GameObject CoinLogo;
    [SerializeField]
    private Text CoinNum;
    [SerializeField]
    private AudioClip ShowClip;
    [SerializeField]
    private AudioClip SelectedClip;
    private AudioSource Audio;
    [SerializeField]
    private Button btnDwarf;
    [SerializeField]
    private Button btnUnknow;
    [SerializeField]
    private Button btnBuilding;
    [SerializeField]
    private Button btnCollection;
    [SerializeField]
    private Button btnBack;
    [SerializeField]
    private SpriteRenderer Mask;
    [SerializeField]
    private SpriteRenderer Mask2;
    [SerializeField]
    private BattleReadyScript battleReady;
    [SerializeField]
    private AudioClip openClip;
    [SerializeField]
    private AudioClip closeClip;
    [SerializeField]
    private GameObject blockShowContainer;
    [SerializeField]
    private BlockShowManager blockShowPrefab;
    [SerializeField]
    private BattleConfirmManager comfirmPrefab;
    /// <summary>
    /// Scene handed to HideMenu; each selection sets it just before the hide starts.
    /// </summary>
    private string nextscene = string.Empty;
    /// <summary>
    /// Y position where the ready panel is parked while hidden; used at setup and on every close.
    /// </summary>
    float battleReadyHideYpos = 25;

    // Use this for initialization
    void Awake () {
        Audio = this.GetComponent<AudioSource>();
        // Tween capacity is raised before any tween here is created; then the menu animates in and
        // the ready panel is parked and wired.
        LeanTween.init(800);
        InitMain();
        InitReady();
    }
    private void InitMain() {
        
        // All four entries use the Dwarf object's scale, so they grow together to the Dwarf's
        // height. X is kept and only Y animates from zero over 0.3 seconds.
        var defaultScale = Dwarf.transform.localScale;

        Dwarf.transform.localScale = new Vector3(defaultScale.x, 0f, 1f);
        Princess.transform.localScale = new Vector3(defaultScale.x, 0f, 1f);
        building.transform.localScale = new Vector3(defaultScale.x, 0f, 1f);
        collection.transform.localScale = new Vector3(defaultScale.x, 0f, 1f);
        btnBack.transform.localScale = new Vector3(1f, 0f);

        LeanTween.value(0, defaultScale.y, 0.3f).setOnUpdate((float h)=> {
            Dwarf.transform.localScale = new Vector3(defaultScale.x, h, 1f);
            Princess.transform.localScale = new Vector3(defaultScale.x, h, 1f);
            building.transform.localScale = new Vector3(defaultScale.x, h, 1f);
            collection.transform.localScale = new Vector3(defaultScale.x, h, 1f);
        }).setOnComplete(()=>
        {
            AudioHelper.PlayOneShot(Audio, ShowClip);
        });

        LeanTween.scaleY(btnBack.gameObject, 1f, 0.3f);


        // Coins are zero-padded to five digits, so 42 shows as 00042; PadLeft never truncates, so
        // 123456 keeps six digits.
        CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft(5, '0');
        btnDwarf.onClick.AddListener(SelectDwarf);
        btnBuilding.onClick.AddListener(SelectBuilding);
        btnBack.onClick.AddListener(back);
        btnCollection.onClick.AddListener(SelectCollection);
    }
    /// <summary>
    /// Shrinks the menu and loads nextScene once the 0.3-second shrink completes. With needCoin
    /// false the coin logo also slides to local x 800; building and collection pass true, so it
    /// stays visible.
    /// </summary>
    private void HideMenu(string nextScene,bool needCoin) {
        AudioHelper.PlayOneShot(Audio, SelectedClip);
        
        // Height is read from the Dwarf's current scale, which is its full height once InitMain's
        // grow has finished.
        var defaultScale = Dwarf.transform.localScale;
        LeanTween.value(defaultScale.y, 0, 0.3f).setOnUpdate((float h) => {
            Dwarf.transform.localScale = new Vector3(defaultScale.x, h, 1f);
            Princess.transform.localScale = new Vector3(defaultScale.x, h, 1f);
            building.transform.localScale = new Vector3(defaultScale.x, h, 1f);
            collection.transform.localScale = new Vector3(defaultScale.x, h, 1f);
        }).setOnComplete(() => {
            SceneHelper.SceneLoadAsync(nextScene);
        });

        LeanTween.scaleY(btnBack.gameObject, 0f, 0.3f);

        if (!needCoin)
        {
            LeanTween.moveLocalX(CoinLogo.gameObject, 800f, 0.3f);
        }
    }

    private void back() {
        // Buttons are disabled first so no second choice can start during the exit animation.
        enableMainButton();
        this.nextscene = SceneHelper.SCENE_MainMenu;
        HideMenu(nextscene,false);
    }
    public void SelectDwarf() {
        // Disabling first stops a second click from starting another selection while the dialog or
        // transition runs.
        enableMainButton();
        
        if(GameManager.Instance.UserInfo.HasRunningGame)
        {
            // A running game would be replaced, so a confirm dialog asks first; its answer arrives
            // in Dialog_OnResult.
            BattleConfirmManager dialog = Instantiate(comfirmPrefab);
            dialog.Init(Local.GetCommonText(CommonText.Restart), Local.GetCommonText(CommonText.RestartWarning));
            dialog.OnResult += Dialog_OnResult;
        }
        else
        {
            selectDrawfOperator();
        }
        
       
    }
    /// <summary>
    /// Confirming continues the new-game path; cancelling re-enables the main buttons that
    /// SelectDwarf turned off.
    /// </summary>
    private void Dialog_OnResult(BattleConfirmManager sender,bool result)
    {
        if (result)
        {
            selectDrawfOperator();
        }
        else
        {
            enableMainButton(true);
        }
    }
    private void selectDrawfOperator()
    {
        nextscene = SceneHelper.SCENE_LoadBattle;

        // A new Dwarf player replaces GameManager's PlayerInfo before either branch, so both paths
        // below use it.
        var player = UserData.SetNewPlayer(GameManager.Instance.UserInfo, PlayerClass.Dwarf);
        GameManager.Instance.PlayerInfo = player;

        // A missing or zero WoodHouse entry skips the ready panel. The run is flagged, user and
        // player data are saved, and the battle scene loads with the coin logo slid away.
        if (!GameManager.Instance.UserInfo.BuildingList.ContainsKey(BuildingType.WoodHouse) || GameManager.Instance.UserInfo.BuildingList[BuildingType.WoodHouse] == 0)
        {
            GameManager.Instance.UserInfo.HasRunningGame = true;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
            HideMenu(nextscene,false);
        }
        else
        {
            
            // Otherwise the panel is prepared, the mask fades to 0.7 and the panel slides to y -1.
            // Saving is left to BattleReady_OnStart, so closing the panel saves nothing.
            LoadReady();
            AudioHelper.PlayOneShot(Audio, openClip);
            UnityEngine.AnimationHelper.Show(Mask, 0.3f, 0, 0.7f);
            LeanTween.moveY(battleReady.gameObject, -1, 0.3f);
        }
    }
    public void SelectBuilding() {
        enableMainButton();
        this.nextscene = SceneHelper.SCENE_Building;
        HideMenu(nextscene,true);
    }

    private void SelectCollection() {
        enableMainButton();
        this.nextscene = SceneHelper.SCENE_Collection;
        HideMenu(nextscene, true);
    }
    /// <summary>
    /// The default of false disables; only the cancel paths pass true.
    /// </summary>
    private void enableMainButton(bool isEnable = false)
    {
        btnDwarf.enabled = isEnable;
        btnBuilding.enabled = isEnable;
        btnBack.enabled = isEnable;
        btnCollection.enabled = isEnable;
    }
    /// <summary>
    /// Both masks start hidden and the panel starts at the hidden Y. Handlers are subscribed once
    /// here, so reopening the panel does not add them again.
    /// </summary>
    private void InitReady()
    {
        UnityEngine.AnimationHelper.Hide(Mask);
        battleReady.transform.position = new Vector3(0, battleReadyHideYpos);
        battleReady.OnCoinChange += BattleReady_OnCoinChange;
        battleReady.OnBlockShow += BattleReady_OnBlockShow;
        battleReady.OnClose += BattleReady_OnClose;
        battleReady.OnStart += BattleReady_OnStart;
        UnityEngine.AnimationHelper.Hide(Mask2);
    }
    /// <summary>
    /// Saves first, then slides the panel away in 0.1 seconds. The menu hide and battle scene load
    /// start only when that slide finishes.
    /// </summary>
    private void BattleReady_OnStart(BattleReadyScript sender)
    {
        GameManager.Instance.UserInfo.HasRunningGame = true;
        UserData.SaveUserInfo(GameManager.Instance.UserInfo);
        UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
        AudioHelper.PlayOneShot(Audio, closeClip);

        UnityEngine.AnimationHelper.Hide(Mask, 0.1f, 0f, 0f);
        LeanTween.moveY(battleReady.gameObject, battleReadyHideYpos, 0.1f).setOnComplete(() =>
        {
            nextscene = SceneHelper.SCENE_LoadBattle;
            HideMenu(nextscene, false);
        });
    }
    /// <summary>
    /// Closes the panel the way starting does but loads nothing, and hands control back to the main
    /// buttons.
    /// </summary>
    private void BattleReady_OnClose(BattleReadyScript sender)
    {
        AudioHelper.PlayOneShot(Audio, closeClip);

        UnityEngine.AnimationHelper.Hide(Mask, 0.1f, 0f, 0f);
        LeanTween.moveY(battleReady.gameObject, battleReadyHideYpos, 0.1f);
        enableMainButton(true);
    }
    /// <summary>
    /// Panel buttons stay off while a detail view is open. With no block instance given, the Dwarf
    /// prefab for blockID is looked up, its component initialised with 0, and that component is
    /// shown. The given level is then written to CurrentUpgrade of whichever block is shown.
    /// </summary>
    private void BattleReady_OnBlockShow(string blockID, BaseBlock block, PlayerClass playerClass, int Lv)
    {
        battleReady.setButtonEnable(false);
        BaseBlock block2 = block;
        if (block == null)
        {
            block2 = (BlockHelper.GetBlockPrefabByID(blockID, PlayerClass.Dwarf) as GameObject).GetComponent<BaseBlock>();
            block2.InfoInit(0);
        }
        block2.CurrentUpgrade = Lv;
        AudioHelper.PlayOneShot(Audio, openClip);
        UnityEngine.AnimationHelper.Show(Mask2, 0.1f, 0f, 0.7f);
        // The view is parented to the container, its local scale reset to one, and placed at local
        // y 2000 before it slides to 0 in 0.1 seconds.
        BlockShowManager show = Instantiate(blockShowPrefab);
        show.Init(block2);
        show.transform.SetParent(blockShowContainer.transform);
        show.transform.localScale = Vector3.one;
        show.transform.localPosition = new Vector3(0, 2000);
        show.OnClose += Show_OnClose;
        LeanTween.moveLocalY(show.gameObject, 0, 0.1f);
    }
    /// <summary>
    /// Reverses the open: panel buttons return, the second mask fades out, and the view slides back
    /// to 2000. It is destroyed after 0.1 seconds, the length of the slide.
    /// </summary>
    private void Show_OnClose(BlockShowManager sender,BaseBlock block, string blockID)
    {
        battleReady.setButtonEnable(true);
        UnityEngine.AnimationHelper.Hide(Mask2, 0.1f, 0f, 0f);
        LeanTween.moveLocalY(sender.gameObject, 2000, 0.1f);
        Destroy(sender.gameObject,0.1f);
    }
    private void BattleReady_OnCoinChange(BattleReadyScript sender)
    {
        // Re-reads the coin total with the same five-digit padding as InitMain.
        CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft(5, '0');
    }
    private void LoadReady()
    {
        // Runs each time the Dwarf path opens the panel, before it slides in.
        battleReady.Init();
        
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
