/*
 * Drives the battle screen's HUD. It mirrors the global PlayerInfo model into the HP bar, shield,
 * damage, coin, level and block-slot widgets, and it plays the tweens and pop-ups that the
 * BattleManager and other callers request. InitUI must run first: it wires the buttons, subscribes
 * to the PlayerInfo change events, sizes the HP bar, builds the slots and caches the boss bar
 * rects. DestroyEverything removes those subscriptions and tears the UI down. Most PlayerInfo
 * handlers wait the event's AnimationTime in a coroutine before updating, and FixedUpdate shrinks
 * the trailing temp HP bars toward the real ones. Dialogs pause the battle and unpause it on
 * close.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Assets.Script.PlayerLevelEffect;
using UnityEngine;
using UnityEngine.UI;

public class BattleUIManager: MonoBehaviour
{
    /// <summary>
    /// Assigned in InitUI. It supplies the Player block for wound pop-ups, exp and shield effects,
    /// and it answers the pause checks, so the methods that use it only work after InitUI.
    /// </summary>
    private BattleManager battleManager;
    #region UI组件

    [SerializeField]
    private GameObject Logo;

    [SerializeField]
    private Image HpLogo;

    [SerializeField]
    private GameObject HpStatus;

    [SerializeField]
    private GameObject Config;

    [SerializeField]
    private GameObject AttackStatus;

    [SerializeField]
    private GameObject DefenseStatus;

    [SerializeField]
    private GameObject CoinStatus;

    [SerializeField]
    private Text Progressbartext;

    [SerializeField]
    private Image Progressbarleft;

    [SerializeField]
    private GameObject ShockTextPrefab;

    [SerializeField]
    private Image Progressbarright;

    [SerializeField]
    private GameObject BlockContainer;

    [SerializeField]
    private GameObject LvContainer;

    [SerializeField]
    private GameObject BlockSlots;

    [SerializeField]
    private GameObject BlockSlotPrefab;

    [SerializeField]
    private GameObject BuffContainer;

    [SerializeField]
    private GameObject LinkPoint;

    [SerializeField]
    private LinkLineScript LinkLine;

    [SerializeField]
    private GameObject LinkedPointPrefab;
    
    //用于展示link连线的印记节点

    public GameObject HpBorder;
    
    public GameObject HpBar;

    /// <summary>
    /// Trailing bar that starts at HpBar's width and is shrunk toward it by FixedUpdate, so a loss
    /// of HP leaves a fading strip before it disappears.
    /// </summary>
    public GameObject HpTempBar;
    public Text HpText;

    public Text DamageText;

    public Text ShieldText;

    public Text ShieldMax;

    public Text CoinText;

    public ActiveShowContainerScript ActiveShowContainer;

    public GameObject EnemyWoundShow;

    public GameObject BlockWoundShow;

    public GameObject ObstructWoundShow;

    public dodgewoundscript dodgeWoundShow;

    public ResistWoundScript resistWoundShow;

    /// <summary>
    /// Cached copies of the player's current and maximum HP used for the bar ratio. Both are
    /// floats, so currentHp / maxHp is a real division and not an integer one.
    /// </summary>
    private float currentHp;

    private float maxHp;

    /// <summary>
    /// Markers left at earlier link positions, one per extra line segment. LinkSet appends to it,
    /// LinkUnset removes the last one, and LinkReset and LinkOver destroy them all.
    /// </summary>
    private List<GameObject> LinkedPointList = new List<GameObject>();

    /// <summary>
    /// Part of the border width that the HP bar never fills. The bar's full width is the border
    /// width minus this value, for example 295 - 55 = 240 at the base border width.
    /// </summary>
    private int hpbarblank = 55;

    private RectTransform hpBorderRect;

    private RectTransform hpBarRect;

    private RectTransform hpTempBarRect;

    /// <summary>
    /// Buffs shown in BuffContainer, keyed by the key passed with OnBuffAdd. Dictionary.Add throws
    /// if the same key arrives twice.
    /// </summary>
    private Dictionary<string, BuffBase> bufflist = new Dictionary<string, BuffBase>();

    /// <summary>
    /// The border is 295 wide when HpMax equals OriginHp and grows by hpmaxincreasUnit per extra
    /// max HP point, capped at hpBorderMaxWidth. For example, 59 extra points give 295 + 354 = 649,
    /// and 60 points would give 655, which is clamped to 650.
    /// </summary>
    private int hpBorderOriginWidth = 295;

    private int hpBorderMaxWidth = 650;

    private int hpmaxincreasUnit = 6; 
    #endregion

    #region boss血条显示相关

    [SerializeField]
    private Canvas uiCanvas;

    public Canvas UICanvas
    {
        get { return this.uiCanvas; }
    }

    [Header("boss血条显示相关")]
    [SerializeField]
    private Image BossBar;

    [SerializeField]
    private Image BossShieldBar;

    [SerializeField]
    private Image BossHpBar;

    [SerializeField]
    private Image BossHpTempBar;

    [SerializeField]
    private Text BossArtName;

    [SerializeField]
    private Text BossName;

    #endregion

    #region 按钮操作相关

    [Header("界面按钮操作相关")]
    [SerializeField]
    private Button showEquipedBlockButton;

    [SerializeField]
    private ShowEquipedScript showEquipedBlockPrefab;

    [SerializeField]
    private Button showBuffButton;

    [SerializeField]
    private ShowBuffScript showBuffPrefab;

    #endregion
    
    #region config相关

    [Header("设置相关")]
    public BattleConfigScript configPrefab;

    private Button btnConfig;

    private Image btnConfigImg;
    
    private Color configButtonDisableColor = new Color(1,1,1,0.2f);

    private Color configButtonEnableColor = new Color(1,1,1,1);
    #endregion
    
    #region levelup相关

    [Header("经验值相关")]
    [SerializeField]
    private Text LvNum;

    [SerializeField]
    private GameObject expBallPrefab;

    [SerializeField]
    private GameObject expShowPrefab;

    [SerializeField]
    private GameObject expBarBorder;

    [SerializeField]
    private GameObject expBar;

    [SerializeField]
    private GameObject extraCoin;

    [SerializeField]
    private GameObject healOnShield;

    [SerializeField]
    private GameObject cleansingPrefab;

    [SerializeField]
    private PlayerInfoDialogScript playerinfoPrefab;

    #endregion
    
    #region block信息展示相关

    [Header("block信息显示相关")]
    [SerializeField]
    private BlockShowManager blockShowPrefab;

    [SerializeField]
    private Canvas blockShowCanvasPrefab;

    [SerializeField]
    private GameObject Mask;

    [SerializeField]
    private BufShowWithBlockScript buffShowPrefab;

    /// <summary>
    /// These four fields track the one block-detail panel that BlockShow opened. Show_OnClose reads
    /// them to animate and destroy that panel.
    /// </summary>
    private SpriteRenderer maskSprite;

    private Canvas showBlockCanvas;

    private BlockShowManager show;

    private BufShowWithBlockScript buffShow;
    #endregion

    public void InitUI(BattleManager _battleManager)
    {
        //绑定事件监听
        this.btnConfig = Config.transform.Find("Button").GetComponent<Button>();
        this.btnConfigImg = this.btnConfig.GetComponent<Image>();
        btnConfig.onClick.AddListener(ShowConfig);

        this.HideStageTitle();

        // InitPlayerAttr must run before InitHpBar, because InitHpBar computes the bar's fill from
        // the currentHp and maxHp it caches.
        this.InitPlayerAttr();
        this.InitHpBar();

        this.battleManager = _battleManager;

        // Starts the progress label at round 1 with 0 kills. ShowRoundAndKilled overwrites it with
        // the same format later.
        this.Progressbartext.text = Local.GetCommonText(CommonText.Round) + " 1" + " / " + Local.GetCommonText(CommonText.Killed) + " 0";
        this.LinkPoint.gameObject.SetActive(false);

        #region 动画

        // Zero-duration tweens place every HUD piece in its hidden start state: shifted,
        // transparent, or scaled to zero. The 0.5 s tweens that follow animate each piece back
        // into place.
        LeanTween.moveLocalX(Logo, -7f, 0);
        LeanTween.alpha(this.HpLogo.rectTransform, 0,0);

        LeanTween.scaleX(HpStatus, 0, 0);
        LeanTween.moveLocalX(Config, 600, 0);
        LeanTween.scale(AttackStatus, Vector2.zero, 0);
        LeanTween.scale(DefenseStatus, Vector2.zero, 0);
        LeanTween.scale(CoinStatus, Vector2.zero, 0);

        LeanTween.alphaText(Progressbartext.rectTransform,0, 0);
        LeanTween.moveLocalY(Progressbartext.gameObject, -40, 0);

        LeanTween.alpha(Progressbarleft.rectTransform, 0, 0);
        LeanTween.moveLocalY(Progressbarleft.gameObject, -40, 0);

        LeanTween.alpha(Progressbarright.rectTransform, 0, 0);
        LeanTween.moveLocalY(Progressbarright.gameObject, -40, 0);

        LeanTween.scale(LvContainer.gameObject,Vector3.zero, 0);
        LeanTween.scale(expBarBorder.gameObject,new Vector3(1,0), 0);
        // The exp bar's x scale is its fill fraction, so it starts empty. SetExpBar sets the real
        // value.
        expBar.transform.localScale = new Vector3(0, 1);

        this.LvNum.text = GameManager.Instance.PlayerInfo.LvStatus.Lv.ToString();
        var time = 0.5f;

        LeanTween.moveLocalX(Logo, -4.1f, time).setEaseInExpo();
        LeanTween.alpha(this.HpLogo.rectTransform, 1, time);

        LeanTween.scaleX(HpStatus, 1, time);
        LeanTween.moveLocalX(Config, 470, time);
        LeanTween.scale(AttackStatus, Vector2.one, time);
        LeanTween.scale(DefenseStatus, Vector2.one, time);
        LeanTween.scale(CoinStatus, Vector2.one, time);
        
        LeanTween.alphaText(Progressbartext.rectTransform,1,time);
        LeanTween.moveLocalY(Progressbartext.gameObject, 0, time);

        LeanTween.alpha(Progressbarleft.rectTransform, 1, time);
        LeanTween.moveLocalY(Progressbarleft.gameObject, 0, time);

        LeanTween.alpha(Progressbarright.rectTransform, 1, time);
        LeanTween.moveLocalY(Progressbarright.gameObject, 0, time);

        // The level badge and exp border wait 0.5 s, the length of the first wave, so they appear
        // after the rest of the HUD.
        LeanTween.scale(LvContainer.gameObject,Vector3.one,time).setDelay(time);
        LeanTween.scaleY(expBarBorder.gameObject, 1, time).setDelay(time);


        // The boss bar collapses to zero height and the boss name turns transparent. Both stay
        // hidden until ShowBossHP reveals them.
        LeanTween.scale(BossBar.gameObject, new Vector3(1, 0), 0);
        LeanTween.textAlpha(BossName.rectTransform, 0, 0);
        
        #endregion

        InitBlockSlots();

        // Fixed full size of the boss HP and shield bars. Setting bosshptempbarRect here is what
        // turns on the boss branch of FixedUpdate.
        bossbarwidth = 1034;
        bossbarheight = 34;
        bosshptempbarRect = BossHpTempBar.GetComponent<RectTransform>();

        bosshpbarRect = BossHpBar.GetComponent<RectTransform>();

        showEquipedBlockButton.onClick.AddListener(this.ShowEquipedBlock);
        showBuffButton.onClick.AddListener(this.ShowBuff);

    }

    /// <summary>
    /// 关闭场景的显示
    /// </summary>
    private void HideStageTitle()
    {
        // If a stage title object from the previous scene exists, its text slides down for 0.3 s.
        // Then its border collapses for 0.1 s, and the whole object is destroyed. If no such
        // object exists, nothing happens.
        var stagetitle = GameObject.Find("StageTitleShow");
        if (stagetitle!=null)
        {
            var sub = stagetitle.transform.Find("Canvas/Mask/textObject");
            var bor = stagetitle.transform.Find("Canvas/border");

            LeanTween.moveLocalY(sub.gameObject, -500, 0.3f);
            LeanTween.scaleX(bor.gameObject, 0, 0.1f).setDelay(0.3f).setOnComplete(() =>
            {
                Destroy(stagetitle.gameObject);
            });
        }
    }

    /// <summary>
    /// 将player属性的变化绑定到特定事件上
    /// </summary>
    private void InitPlayerAttr()
    {
        //初始化属性
        currentHp = GameManager.Instance.PlayerInfo.CurrentHp;//玩家当前HP
        // Fills the HUD texts once from PlayerInfo, then subscribes to its change events so that
        // later changes reach the handlers below. DestroyEverything removes the same handlers.
        maxHp = GameManager.Instance.PlayerInfo.HpMax;//玩家HP上限
        HpText.text = GameManager.Instance.PlayerInfo.CurrentHp + " / " + GameManager.Instance.PlayerInfo.HpMax;
        DamageText.text = GameManager.Instance.PlayerInfo.Damage.ToString();
        ShieldText.text = GameManager.Instance.PlayerInfo.CurrentShield.ToString();//护盾值
        CoinText.text = GameManager.Instance.PlayerInfo.Coin.ToString(); //玩家金币
        ShieldMax.text = GameManager.Instance.PlayerInfo.ShieldMax.ToString();//护盾值上限
        //绑定变化事件
        GameManager.Instance.PlayerInfo.OnCoinChange += PlayerInfo_OnCoinChange;//玩家金币改变之后的事件
        GameManager.Instance.PlayerInfo.OnDamageChange += PlayerInfo_OnDamageChange;//玩家伤害值改变之后的事件
        GameManager.Instance.PlayerInfo.OnHpMaxChange += PlayerInfo_OnHpMaxChange;//玩家HP上限改变之后的事件
        GameManager.Instance.PlayerInfo.OnCurrentHpChange += PlayerInfo_OnCurrentHpChange;//玩家当前HP改变之后的事件
        GameManager.Instance.PlayerInfo.OnShieldMaxChange += PlayerInfo_OnShieldMaxChange;//玩家护盾值上限改变之后的事件
        GameManager.Instance.PlayerInfo.OnCurrentShieldChange += PlayerInfo_OnCurrentShieldChange;//玩家当前护盾值改变之后的事件
        // All three block-key events share one handler, because any change in a quality tier
        // rebuilds every slot.
        GameManager.Instance.PlayerInfo.OnNormalBlockKeysChange += PlayerInfo_OnBlockKeysChange;//玩家普通block改变之后的事件
        GameManager.Instance.PlayerInfo.OnRareBlockKeysChange += PlayerInfo_OnBlockKeysChange;//玩家rareblock改变之后的事件
        GameManager.Instance.PlayerInfo.OnEpicBlockKeysChange += PlayerInfo_OnBlockKeysChange;//玩家epicblock改变之后的事件
        GameManager.Instance.PlayerInfo.OnRarePercentChange += PlayerInfo_OnRarePercentChange;
        GameManager.Instance.PlayerInfo.OnEpicPercentChange += PlayerInfo_OnEpicPercentChange;
        GameManager.Instance.PlayerInfo.OnBuffAdd += this.PlayerInfo_OnBuffAdd;
        GameManager.Instance.PlayerInfo.OnWound += this.PlayerInfo_OnWound;
    }

    private void PlayerInfo_OnWound(BaseBlock origin, WoundResultType woundResultType, int wound)
    {
        // A wound raised by PlayerInfo always targets the player, so the battle manager's Player
        // block becomes the target of the damage pop-up.
        this.ShowDamage(origin, battleManager.Player, woundResultType,wound);
    }

    private void InitHpBar()
    {
        hpBorderRect = HpBorder.GetComponent<RectTransform>();
        hpBarRect = HpBar.GetComponent<RectTransform>();
        hpTempBarRect = HpTempBar.GetComponent<RectTransform>();
        // Extra max HP beyond the player's original HP widens the border. For example, HpMax 70
        // with OriginHp 50 gives 295 + 20 * 6 = 415. At half HP, the bar is then (415 - 55) * 0.5
        // = 180 wide.
        var abovemaxhp = GameManager.Instance.PlayerInfo.HpMax - GameManager.Instance.PlayerInfo.OriginHp;
        //按照额外最大HP的数量计算出长度
        int width = hpBorderOriginWidth + abovemaxhp * hpmaxincreasUnit;
        if (width > hpBorderMaxWidth)
        {
            width = hpBorderMaxWidth;
        }
        hpBorderRect.sizeDelta = new Vector2(width,hpBorderRect.sizeDelta.y);

        var percent = currentHp / maxHp;

        float barwidth = (hpBorderRect.sizeDelta.x-hpbarblank) * percent;

        hpBarRect.sizeDelta = new Vector2(barwidth, hpBarRect.sizeDelta.y);
        // The temp bar starts equal to the real bar, so FixedUpdate has nothing to shrink until HP
        // drops.
        hpTempBarRect.sizeDelta = hpBarRect.sizeDelta;
    }

    /// <summary>
    /// Creates one slot object per unlocked slot, in the order normal, rare, epic. Each slot shows
    /// the equipped block at that index, or an empty slot of its quality. Slots sit 1.2 units apart
    /// starting at x = -4.8 and pop in 0.05 s after one another. For example, with 3 normal and 2
    /// rare slots, the rare ones sit at x = -1.2 and 0.0 with delays of 0.15 s and 0.2 s.
    /// </summary>
    public void InitBlockSlots()
    {
        float xpos = -4.8f;
        float slotoff = 1.2f;

        float deltatime = 0;
        float delaytime = 0.05f;

        //已经开启的块
        for (var i = 0; i < GameManager.Instance.PlayerInfo.CurrentNormalSlot; i++)
        {
            var slot = Instantiate(BlockSlotPrefab);
            slot.transform.SetParent(BlockSlots.transform);
            slot.transform.localPosition = new Vector2(xpos,0);
            if (i < GameManager.Instance.PlayerInfo.NormalBlocks.Count)
            {
                // BlockPrefab is cast to GameObject so that the prefab's BaseBlock component can
                // be handed to the slot.
                slot.GetComponent<BlockSlotScript>()
                    .SetBlock(
                        ((GameObject) GameManager.Instance.PlayerInfo.NormalBlocks[i].BlockPrefab).GetComponent
                            <BaseBlock>());
            }
            else
            {
                slot.GetComponent<BlockSlotScript>().SetEmpty(BlockQuality.Normal);
            }

            LeanTween.scale(slot.gameObject, Vector3.zero, 0);
            LeanTween.scale(slot.gameObject, Vector3.one, 0.2f).setEaseInCirc().setDelay(deltatime);
            deltatime += delaytime;
            xpos += slotoff;
        }

        for (var i = 0; i < GameManager.Instance.PlayerInfo.CurrentRareSlot; i++)
        {
            var slot = Instantiate(BlockSlotPrefab);
            slot.transform.SetParent(BlockSlots.transform);
            slot.transform.localPosition = new Vector2(xpos, 0);
            if (i < GameManager.Instance.PlayerInfo.RareBlocks.Count)
            {
                slot.GetComponent<BlockSlotScript>()
                    .SetBlock(
                        ((GameObject) GameManager.Instance.PlayerInfo.RareBlocks[i].BlockPrefab).GetComponent
                            <BaseBlock>());
            }
            else
            {
                slot.GetComponent<BlockSlotScript>().SetEmpty(BlockQuality.Rare);
            }

            LeanTween.scale(slot.gameObject, Vector3.zero, 0);
            LeanTween.scale(slot.gameObject, Vector3.one, 0.2f).setEaseInCirc().setDelay(deltatime);
            deltatime += delaytime;
            xpos += slotoff;
        }

        for (var i = 0; i < GameManager.Instance.PlayerInfo.CurrentEpicSlot; i++)
        {
            var slot = Instantiate(BlockSlotPrefab);
            slot.transform.SetParent(BlockSlots.transform);
            slot.transform.localPosition = new Vector2(xpos, 0);
            if (i < GameManager.Instance.PlayerInfo.EpicBlocks.Count) 
                slot.GetComponent<BlockSlotScript>()
                    .SetBlock(
                        ((GameObject) GameManager.Instance.PlayerInfo.EpicBlocks[i].BlockPrefab).GetComponent
                            <BaseBlock>());
            else
            {
                slot.GetComponent<BlockSlotScript>().SetEmpty(BlockQuality.Epic);
            }

            LeanTween.scale(slot.gameObject, Vector3.zero, 0);
            LeanTween.scale(slot.gameObject, Vector3.one, 0.2f).setEaseInCirc().setDelay(deltatime);
            deltatime += delaytime;
            xpos += slotoff;
        }
    }

    /// <summary>
    /// 玩家新增了buff
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="buff"></param>
    /// <param name="buffkey"></param>
    private void PlayerInfo_OnBuffAdd(PlayerInfoModel sender, BuffBase buff,string buffkey)
    {
        // SetParent keeps the world transform by default, so the scale is reset to one to fit the
        // buff into the container's layout.
        buff.transform.SetParent(BuffContainer.transform);
        buff.transform.localScale = Vector3.one;
        this.bufflist.Add(buffkey,buff);
    }

    /// <summary>
    /// 玩家金币数值变化
    /// </summary>
    /// <param name="sender"></param>
    private void PlayerInfo_OnCoinChange(PlayerInfoModel sender, AnimationConfig config)
    {
        // The coin text changes only after the event's AnimationTime has passed, so that it lines
        // up with whatever animation the sender is playing.
        StartCoroutine(setCoin(sender, config.AnimationTime));
    }

    private IEnumerator setCoin(PlayerInfoModel sender,float delay)
    {
        yield return new WaitForSeconds(delay);
        this.CoinText.text = sender.Coin.ToString();
        // The coin panel grows to 1.2 for 0.05 s, then returns to 1 for 0.05 s, as a short pulse.
        LeanTween.scale(this.CoinStatus, new Vector3(1.2f, 1.2f), 0.05f).setOnComplete(() =>
        {
            LeanTween.scale(this.CoinStatus, new Vector3(1f, 1f), 0.05f);
        });
    }

    /// <summary>
    /// 玩家的伤害值改变
    /// 伤害改变其实不需要特殊动画
    /// 因为总伤害只是在玩家攻击时用到
    /// </summary>
    /// <param name="sender"></param>
    private void PlayerInfo_OnDamageChange(PlayerInfoModel sender, AnimationConfig config)
    {
        DamageText.text = sender.Damage.ToString();
    }

    /// <summary>
    /// 玩家的HP上限改变
    /// HP上限改变的时候，要播放当前HP的掉血动画
    /// </summary>
    /// <param name="sender"></param>
    private void PlayerInfo_OnHpMaxChange(PlayerInfoModel sender, AnimationConfig config)
    {
        //改变血条上限
        var abovemaxhp = sender.HpMax - sender.OriginHp;
        //按照额外最大HP的数量计算出长度
        int width = hpBorderOriginWidth + abovemaxhp * hpmaxincreasUnit;
        if (width > hpBorderMaxWidth)
        {
            width = hpBorderMaxWidth;
        }
        //改变背景长度
        hpBorderRect.sizeDelta = new Vector2(width, hpBorderRect.sizeDelta.y);
        //需要改变的实际length
        currentHp = sender.CurrentHp;
        maxHp = sender.HpMax;
        var percent = currentHp / maxHp;
        float barwidth = (hpBorderRect.sizeDelta.x - hpbarblank) * percent;
        hpBarRect.sizeDelta = new Vector2(barwidth, hpBarRect.sizeDelta.y);
        HpText.text = GameManager.Instance.PlayerInfo.CurrentHp + " / " + GameManager.Instance.PlayerInfo.HpMax;
    }

    /// <summary>
    /// 玩家HP实际值改变
    /// 当前HP改变的时候，要播放当前值的掉血动画
    /// </summary>
    /// <param name="sender"></param>
    private void PlayerInfo_OnCurrentHpChange(PlayerInfoModel sender, AnimationConfig config)
    {
        // The real bar updates only after AnimationTime. From then on, FixedUpdate shrinks the
        // temp bar toward it.
        StartCoroutine(sethpbar(sender, config.AnimationTime));
    }

    private IEnumerator sethpbar(PlayerInfoModel sender,float delay)
    {
        yield return new WaitForSeconds(delay);

        // Both branches set the bar's width to (border width - 55) * currentHp / maxHp. The HP
        // text is read from GameManager's PlayerInfo and not from sender.
        if (sender.CurrentHp >= currentHp)
        {
            currentHp = sender.CurrentHp;

            var percent = currentHp / maxHp;
            float barwidth = (hpBorderRect.sizeDelta.x - hpbarblank) * percent;
            hpBarRect.sizeDelta = new Vector2(barwidth, hpBarRect.sizeDelta.y);
        }
        else
        {
            currentHp = sender.CurrentHp;

            var percent = currentHp / maxHp;
            float barwidth = (hpBorderRect.sizeDelta.x - hpbarblank) * percent;
            hpBarRect.sizeDelta = new Vector2(barwidth, hpBarRect.sizeDelta.y);
        }
        HpText.text = GameManager.Instance.PlayerInfo.CurrentHp + " / " + GameManager.Instance.PlayerInfo.HpMax;

    }

    /// <summary>
    /// 玩家的当前护盾值变化
    /// 当前护盾值变化之后，播放动画
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="config"></param>
    private void PlayerInfo_OnCurrentShieldChange(PlayerInfoModel sender, AnimationConfig config)
    {
        StartCoroutine(setShield(sender,config));

        // Writes the numeric shield maximum in either case. This replaces any "MAX" label set by
        // PlayerInfo_OnShieldMaxChange each time the current shield changes.
        if (sender.CurrentShield >= sender.ShieldMax)
        {
            ShieldMax.text = sender.ShieldMax.ToString();
        }
        else
        {
            ShieldMax.text = sender.ShieldMax.ToString();
        }
    }

    private IEnumerator setShield(PlayerInfoModel sender,AnimationConfig config)
    {
        yield return new WaitForSeconds(config.AnimationTime);
        this.ShieldText.text = sender.CurrentShield.ToString();
        // The defense panel pulses only when the event asks for animation. The text is updated
        // either way.
        if (config.NeedAnimation)
        {
            LeanTween.scale(this.DefenseStatus, new Vector3(1.2f, 1.2f), 0.05f).setOnComplete(() =>
            {
                LeanTween.scale(this.DefenseStatus, new Vector3(1f, 1f), 0.05f);
            });
        }
    }

    /// <summary>
    /// 玩家的护盾值上限变化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="config"></param>
    private void PlayerInfo_OnShieldMaxChange(PlayerInfoModel sender,AnimationConfig config)
    {
        // Shows the maximum while the shield is below it, and "MAX" once the current shield
        // reaches or exceeds it.
        if (sender.CurrentShield < sender.ShieldMax)
        {
            ShieldMax.text = sender.ShieldMax.ToString();
        }
        else
        {
            ShieldMax.text = "MAX";
        }
    }

    /// <summary>
    /// 玩家的随机块发生变化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="config"></param>
    private void PlayerInfo_OnBlockKeysChange(PlayerInfoModel sender, AnimationConfig config)
    {
        // GetComponentsInChildren returns only active slots by default. Each slot removes itself,
        // and the rebuild follows after a 0.2 s wait.
        var slotlist = BlockSlots.GetComponentsInChildren<BlockSlotScript>();

        foreach (var blockSlotScript in slotlist)
        {
            blockSlotScript.DestroySelf();
        }
        StartCoroutine(this.reInitSlot());

    }

    private IEnumerator reInitSlot()
    {
        yield return new WaitForSeconds(0.2f);
        // Rebuilds every slot from PlayerInfo's current lists, so this always reflects the latest
        // counts and blocks.
        InitBlockSlots();
    }



    private void PlayerInfo_OnNormalSlotsChange(PlayerInfoModel sender, AnimationConfig config)
    {
    }

    private void PlayerInfo_OnEpicSlotsChange(PlayerInfoModel sender, AnimationConfig config)
    {
    }

    private void PlayerInfo_OnRareSlotsChange(PlayerInfoModel sender, AnimationConfig config)
    {
    }

    private void PlayerInfo_OnRarePercentChange(PlayerInfoModel sender, AnimationConfig config)
    {

    }

    private void PlayerInfo_OnEpicPercentChange(PlayerInfoModel sender, AnimationConfig config)
    {

    }

    /// <summary>
    /// 添加一个连线印记
    /// </summary>
    /// <param name="block"></param>
    public void LinkSet(BaseBlock block)
    {
        // From the second link onward, a marker is left where the current link point stood before
        // that point moves to the new block. The first link only shows and places the point.
        if (LinkLine.LineCount > 0)
        {
            //原来的LinkPoint变成LinkedPoint
            GameObject newlinked = Instantiate(LinkedPointPrefab);
            newlinked.transform.position = LinkPoint.transform.position;
            LinkedPointList.Add(newlinked);
        }
        LinkPoint.gameObject.SetActive(true);
        //新的LinkPoint出现
        LinkPoint.transform.position = block.transform.position;

        LinkLine.AddLine(block.transform.position);
    }

    /// <summary>
    /// 重置印记，重置成玩家为链接点
    /// </summary>
    public void LinkReset(BaseBlock player)
    {
        // Moves the link point back to the player and clears all markers and lines. Unlike
        // LinkOver, it leaves the point visible.
        LinkPoint.transform.position = player.transform.position;

        for (var i = 0; i < LinkedPointList.Count; i++)
        {
            Destroy(LinkedPointList[i]);
        }
        LinkedPointList.Clear();

        LinkLine.ClearLine();

    }

    /// <summary>
    /// 前一个block变成linkedpoint
    /// </summary>
    /// <param name="block"></param>
    public void LinkUnset(BaseBlock block)
    {
        //前一个变成linkedpoint
        LinkPoint.transform.position = block.transform.position;

        LinkLine.DescLine();

        if (LinkedPointList.Count > 0)
        {
            Destroy(LinkedPointList[LinkedPointList.Count - 1]);
            LinkedPointList.RemoveAt(LinkedPointList.Count - 1);
        }

    }

    /// <summary>
    /// 一轮结束，去除印记
    /// </summary>
    public void LinkOver()
    {
        // Hides the point and removes every line and marker, leaving the state that the first
        // LinkSet of the next round expects.
        LinkPoint.gameObject.SetActive(false);
        LinkLine.ClearLine();
        foreach (var VARIABLE in LinkedPointList)
        {
            Destroy(VARIABLE.gameObject);
        }
        LinkedPointList.Clear();
    }

    /// <summary>
    /// 触发块的动作结果展示
    /// </summary>
    /// <param name="activeResult"></param>
    /// <param name="transform"></param>
    public void ShowActiveResult(BlockActiveModel activeResult, Transform transform)
    {
        this.ActiveShowContainer.SetActive(activeResult, transform);

    }
    /// <summary>
    /// 触发块的动作结果隐藏
    /// </summary>
    public void HideActiveResult()
    {
        this.ActiveShowContainer.HideActive();
    }

    /// <summary>
    /// 攻击伤害展示
    /// </summary>
    /// <param name="Origin"></param>
    /// <param name="Target"></param>
    /// <param name="resultType"></param>
    /// <param name="damage"></param>
    public void ShowDamage(BaseBlock Origin, BaseBlock Target, WoundResultType resultType, int damage)
    {
        //如果是玩家闪避怪物，怪物显示闪避效果
        if (resultType == WoundResultType.Dodge)
        {
            var dodge = Instantiate(dodgeWoundShow);
            dodge.transform.SetParent(this.UICanvas.transform);
            dodge.Init(Target);
        }

        // Normal hits show a plain number on the target. Block and Obstruct use different prefabs
        // with the same script, which receives both the origin and the target.
        if (resultType == WoundResultType.Normal)
        {
            var wound = Instantiate(EnemyWoundShow).GetComponent<WoundNumScript>();
            wound.transform.SetParent(this.UICanvas.transform);
            wound.Init(Target, damage);
        }
        else if (resultType == WoundResultType.Block)
        {
            var wound = Instantiate(BlockWoundShow).GetComponent<blockwoundScript>();
            wound.transform.SetParent(this.UICanvas.transform);
            wound.Init(Origin, Target, damage);
        }
        else if (resultType == WoundResultType.Obstruct)
        {
            var wound = Instantiate(ObstructWoundShow).GetComponent<blockwoundScript>();
            wound.transform.SetParent(this.UICanvas.transform);
            wound.Init(Origin, Target, damage);
        }
    }


    /// <summary>
    /// 展示敌人闪避
    /// </summary>
    /// <param name="enemy"></param>
    public void ShowDodge(EnemyBaseBlock enemy)
    {
        var dodge = Instantiate(dodgeWoundShow);
        dodge.transform.SetParent(this.UICanvas.transform);
        dodge.Init(enemy);
    }

    /// <summary>
    /// 显示抵抗效果
    /// </summary>
    /// <param name="block"></param>
    public void ShowResist(BaseBlock block)
    {
        var resist = Instantiate(resistWoundShow);
        resist.transform.SetParent(this.UICanvas.transform);
        resist.Init(block);
    }

    /// <summary>
    /// 一轮结束，展示击杀和行动数量
    /// </summary>
    public void ShowRoundAndKilled(int round, int killed)
    {
        //可能出现，当前场景和上一个场景在第一帧一起切换完毕的情况
        if (this.Progressbartext==null)
        {
            return;
        }
        Progressbartext.text = Local.GetCommonText(CommonText.Round)+" "+ round + " / " + Local.GetCommonText(CommonText.Killed)+" " + killed;
    }

    /// <summary>
    /// 显示效果文本
    /// </summary>
    /// <param name="text"></param>
    /// <param name="forceType"></param>
    public void ShowShockText(string text,ForceType forceType,float xpos)
    {
        // The scale is reset after parenting to the canvas, because SetParent keeps the world
        // scale by default.
        var eff = Instantiate(ShockTextPrefab).GetComponent<BigEffectTextScript>();
        eff.transform.SetParent(this.UICanvas.transform);
        eff.transform.localScale = Vector3.one;
        eff.Init(text, forceType,xpos);
    }

    /// <summary>
    /// 展示boss血条
    /// </summary>
    public void ShowBossHP(EnemyBaseBlock block)
    {
        // Subscribes to the boss's HP, shield and death events so the bars follow that one enemy.
        // The name is set with the font for the current language.
        block.OnBossHpChange += Block_OnBossHpChange;
        block.OnBossShieldChange += Block_OnBossShieldChange;
        block.OnDead += Block_OnDead;

        this.BossName.text = block.BlockName;
        this.BossName.font = Local.GetFont();

        // The bar grows to full height over 1 s. When it finishes, the boss art name is typed out
        // letter by letter.
        LeanTween.scale(this.BossBar.gameObject, new Vector3(1, 1), 1f).setOnComplete(() =>
        {
            StartCoroutine(showArtName(block.BlockName));
        });
    }

    private void Block_OnDead(EnemyBaseBlock sender)
    {
        // The boss bar collapses 3 s after the boss dies, over 0.5 s.
        LeanTween.scale(this.BossBar.gameObject, new Vector3(1, 0), 0.5f).setDelay(3f);
    }

    /// <summary>
    /// OnShowBlockOver is raised once a block-detail panel opened by BlockShow has finished closing
    /// and has been destroyed.
    /// </summary>
    public delegate void ShowDelegate(BattleUIManager sender);

    public event ShowDelegate OnShowBlockOver;

    //显示boss战中，boss的护盾变化
    private void Block_OnBossShieldChange(EnemyBaseBlock sender)
    {
        //改变护盾值
        float percent = sender.ShieldCurrent * 1.0f / sender.ShieldMax;
        float width = percent * bossbarwidth;
        this.BossShieldBar.GetComponent<RectTransform>().sizeDelta = new Vector2(width, bossbarheight);
    }
    //显示boss的血量变化
    private void Block_OnBossHpChange(EnemyBaseBlock sender)
    {
        //改变血量
        float percent = sender.HpCurrent * 1.0f / sender.HpMax;
        float width = percent * bossbarwidth;
        this.BossHpBar.GetComponent<RectTransform>().sizeDelta = new Vector2(width, bossbarheight);
    }

    private float bossbarwidth;

    private float bossbarheight;

    private RectTransform bosshpbarRect;

    private RectTransform bosshptempbarRect;

    private IEnumerator showArtName(string name)
    {
        // Appends one character every 0.1 s to whatever text the label already holds. After a 1 s
        // delay, the label collapses over 0.2 s and the boss name fades in over 0.5 s.
        var list = name.ToCharArray();
        foreach (var VARIABLE in list)
        {
            this.BossArtName.text += VARIABLE;
            yield return new WaitForSeconds(0.1f);
        }
        LeanTween.scale(this.BossArtName.gameObject, new Vector3(1, 0), 0.2f).setOnComplete(() =>
        {
            LeanTween.textAlpha(this.BossName.rectTransform, 1f, 0.5f);
        }).setDelay(1);
    }

    #region 块展示相关

    /// <summary>
    /// 展示块之后，强制性暂定整个游戏
    /// </summary>
    /// <param name="block"></param>
    public void BlockShow(BaseBlock block)
    {
        // Opens the block detail view. A dimming mask is centred at the origin, and a new canvas
        // holds the detail panel. Show_OnClose is registered to close everything later.
        Debug.Log($"open block:{battleManager.CurrentStep}");
        var mask = Instantiate(Mask);
        mask.transform.position = Vector3.zero;

        maskSprite = mask.GetComponent<SpriteRenderer>();
        maskSprite.Hide();
        maskSprite.Show(0.1f);


        showBlockCanvas = Instantiate(blockShowCanvasPrefab);
        show = Instantiate(blockShowPrefab);
        show.transform.SetParent(showBlockCanvas.transform);
        show.transform.localPosition = Vector3.zero;
        show.transform.localScale = Vector3.one;
        show.Init(block);
        show.OnClose += this.Show_OnClose;
        //弄一个buff块的container
        if (block.BuffList != null && block.BuffList.Count > 0)
        {
            // Blocks with buffs push the detail panel up to y = 300 to make room, and open a
            // separate buff panel.
            show.transform.localPosition = new Vector3(0, 300);

            buffShow = Instantiate(buffShowPrefab);
            buffShow.Init(block);
        }
    }

    //收回动画
    private void Show_OnClose(BlockShowManager sender, BaseBlock block, string blockID)
    {
        // The buff checks repeat BlockShow's condition, so buffShow is touched only when BlockShow
        // created it for this block.
        maskSprite.Hide(0.1f);

        if (block.BuffList != null && block.BuffList.Count > 0)
        {
            buffShow.Close();
        }


        // The canvas collapses vertically over 0.1 s, and only then are all the pieces destroyed
        // and OnShowBlockOver raised, so listeners react after the panel is gone.
        LeanTween.scaleY(showBlockCanvas.gameObject, 0, 0.1f).setOnComplete(() =>
        {
            Destroy(maskSprite.gameObject);
            Destroy(showBlockCanvas.gameObject);
            Destroy(show.gameObject);
            if (block.BuffList != null && block.BuffList.Count > 0)
            {
                Destroy(buffShow.gameObject);
            }
            if (this.OnShowBlockOver != null)
            {
                OnShowBlockOver(this);
            }
        });
    }

    #endregion
    
    /// <summary>
    /// 敌人死亡之后，增加经验
    /// </summary>
    /// <param name="exp"></param>
    public void AddExp(int exp)
    {
        var ball = Instantiate(expBallPrefab);
        // An exp ball flies from the player to a point offset by (0.5, 0.5) from the logo over 1
        // s.
        ball.transform.position = battleManager.Player.transform.position;
        LeanTween.move(ball, Logo.transform.position.Shift(0.5f,0.5f), 1f).setEaseInCirc().setOnComplete(() =>
        {
            //到达时的爆炸点亮
            Destroy(ball,0.05f);
            var expshow = Instantiate(expShowPrefab);
            expshow.transform.SetParent(UICanvas.transform);
            var text = expshow.transform.GetComponentInChildren<Text>();
            text.text = "+" + exp +" EXP";
            // The "+N EXP" label opens vertically over 0.3 s, starts closing after 0.8 s, and is
            // destroyed at 2 s.
            expshow.transform.localScale = new Vector3(1,0);
            expshow.transform.position = ball.transform.position;
            LeanTween.scaleY(expshow.gameObject,1, 0.3f);
            LeanTween.scaleY(expshow.gameObject, 0, 0.3f).setDelay(0.8f);
            Destroy(expshow,2f);
        });

    }

    /// <summary>
    /// 决定currentexp的bar展示
    /// </summary>
    /// <param name="currentLV"></param>
    /// <param name="currentExp"></param>
    public void SetExpBar(int currentLV, int currentExp)
    {
        // The fill fraction comes from LevelManager and is applied as the bar's x scale.
        var percent = LevelManager.CheckExpPercent(currentLV, currentExp);
        expBar.transform.localScale = new Vector3(percent,1);
    }

    /// <summary>
    /// 升级效果展示
    /// </summary>
    public void LvUp(int lv)
    {
        LvNum.text = lv.ToString();
    }

    /// <summary>
    /// 展示额外获得金币的效果
    /// </summary>
    /// <param name="coin"></param>
    public void ShowExtraCoin(BaseBlock coin)
    {
        var ball = Instantiate(extraCoin);
        ball.transform.localScale = Vector3.zero;
        ball.transform.position = coin.transform.position;
        // The coin grows in over 0.2 s, then flies to the logo and shrinks to half size over 0.8
        // s. It is destroyed at 1 s, when both tweens have finished.
        LeanTween.scale(ball,new Vector3(1,1),0.2f);
        LeanTween.move(ball, Logo.transform.position.Shift(0.5f, 0.5f), 0.8f).setDelay(0.2f).setEaseInCirc();

        LeanTween.scale(ball, new Vector3(0.5f, 0.5f), 0.8f).setDelay(0.2f);

        Destroy(ball,1f);
    }

    /// <summary>
    /// 展示额外护盾的显示效果
    /// </summary>
    public void ShowHealOnShield()
    {
        var ball = Instantiate(this.healOnShield);
        // Parented to the player and centred on it, so the effect follows the player block.
        ball.transform.SetParent(battleManager.Player.transform);
        ball.transform.localScale = Vector3.one;
        ball.transform.localPosition = Vector3.zero;

    }

    public void ShowCleansing()
    {
        var ball = Instantiate(this.cleansingPrefab);
        ball.transform.SetParent(battleManager.Player.transform);
        // The same pattern as ShowHealOnShield, but at double scale.
        ball.transform.localScale = new Vector3(2,2);
        ball.transform.localPosition = Vector3.zero;

    }

    /// <summary>
    /// 血条动画
    /// </summary>
    private void FixedUpdate()
    {
        //boss血条动画
        if (this.bosshptempbarRect!=null)
        {
            // While the boss temp bar is wider than the real bar, it loses 5 units per fixed step
            // and snaps to the real width if it overshoots. For example, with the real bar at
            // 310.2 and the temp bar at 320, the temp bar goes to 315, then to 310, which snaps to
            // 310.2.
            if (bosshptempbarRect.sizeDelta.x > bosshpbarRect.sizeDelta.x)
            {
                int delta = 5;
                //临界判断，如果相差比较久，那加快速度
                int deltastd = (int)((bosshptempbarRect.sizeDelta.x - bosshpbarRect.sizeDelta.x) * 0.5f);
                if (deltastd > delta)
                {
                    delta = deltastd;
                }

                bosshptempbarRect.sizeDelta = new Vector2(bosshptempbarRect.sizeDelta.x - 5, bossbarheight);
                if (bosshptempbarRect.sizeDelta.x < bosshpbarRect.sizeDelta.x)
                {
                    //最低断言，确保不超限
                    bosshptempbarRect.sizeDelta = new Vector2(bosshpbarRect.sizeDelta.x, bossbarheight);
                }
            }
        }


        //玩家血条动画
        if (this.hpTempBarRect != null)
        {
            // The player temp bar trails downward at 2 units per fixed step, so a drop from 180 to
            // 144 takes 18 steps. It only ever moves toward a narrower real bar.
            if (hpTempBarRect.sizeDelta.x > hpBarRect.sizeDelta.x)
            {
                hpTempBarRect.sizeDelta = new Vector2(hpTempBarRect.sizeDelta.x - 2, hpTempBarRect.sizeDelta.y);
                if (hpTempBarRect.sizeDelta.x < hpBarRect.sizeDelta.x)
                {
                    //最低断言，确保不超限
                    hpTempBarRect.sizeDelta = new Vector2(hpBarRect.sizeDelta.x, hpTempBarRect.sizeDelta.y);
                }
            }
        }
    }

    /// <summary>
    /// 毁灭自己
    /// </summary>
    public void DestroyEverything()
    {
        //一开始就注销事件绑定
        GameManager.Instance.PlayerInfo.OnCoinChange -= PlayerInfo_OnCoinChange;
        GameManager.Instance.PlayerInfo.OnDamageChange -= PlayerInfo_OnDamageChange;
        GameManager.Instance.PlayerInfo.OnHpMaxChange -= PlayerInfo_OnHpMaxChange;
        GameManager.Instance.PlayerInfo.OnCurrentHpChange -= PlayerInfo_OnCurrentHpChange;
        GameManager.Instance.PlayerInfo.OnShieldMaxChange -= PlayerInfo_OnShieldMaxChange;
        GameManager.Instance.PlayerInfo.OnCurrentShieldChange -= PlayerInfo_OnCurrentShieldChange;
        GameManager.Instance.PlayerInfo.OnNormalBlockKeysChange -= PlayerInfo_OnBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnRareBlockKeysChange -= PlayerInfo_OnBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnEpicBlockKeysChange -= PlayerInfo_OnBlockKeysChange;
        GameManager.Instance.PlayerInfo.OnRarePercentChange -= PlayerInfo_OnRarePercentChange;
        GameManager.Instance.PlayerInfo.OnEpicPercentChange -= PlayerInfo_OnEpicPercentChange;
        GameManager.Instance.PlayerInfo.OnBuffAdd-= PlayerInfo_OnBuffAdd;
        GameManager.Instance.PlayerInfo.OnWound -= PlayerInfo_OnWound;

        // Destroys the canvas and the scene objects this manager drives.
        Destroy(this.UICanvas.gameObject);
        Destroy(this.Logo.gameObject);
        Destroy(this.BlockContainer.gameObject);
        Destroy(this.BlockSlots.gameObject);
        Destroy(this.LinkPoint);
        Destroy(this.LinkLine);

    }




    /// <summary>
    /// 显示当前装备的block块回调
    /// </summary>
    public void ShowEquipedBlock()
    {
        // Each dialog opener follows the same pattern. It returns early when the battle manager
        // refuses to pause. Otherwise it opens the dialog, pauses the battle, and unpauses from
        // the dialog's OnClose.
        if (!this.battleManager.CanPause())
        {
            return;
        }
        var block = Instantiate(this.showEquipedBlockPrefab);
        block.OnClose += ShowEquiped_OnClose;
        this.battleManager.SetPause(true);
    }

    private void ShowEquiped_OnClose(ShowEquipedScript sender)
    {
        this.battleManager.SetPause(false);
    }

    /// <summary>
    /// 显示当前buff
    /// </summary>
    public void ShowBuff()
    {

        if (!this.battleManager.CanPause()) { return; }

        if (GameManager.Instance.PlayerInfo.Buffs.Count > 0)
        {
            // The panel opens only when at least one buff has rounds left, so a list of expired
            // buffs opens nothing and does not pause.
            if (GameManager.Instance.PlayerInfo.Buffs.FindAll(t => t.Buff.CurrentRound > 0).Count > 0)
            {
                //只有可以展示的时候才打开
                var block = Instantiate(this.showBuffPrefab);
                block.OnClose += BuffShowScript_OnClose;
                this.battleManager.SetPause(true);
            }
        }
    }
    private void BuffShowScript_OnClose(ShowBuffScript sender)
    {
        this.battleManager.SetPause(false);
    }

    /// <summary>
    /// 显示设置弹窗
    /// </summary>
    private void ShowConfig()
    {
        if (!this.battleManager.CanPause())
        {
            return;
        }
        var config = Instantiate(configPrefab);
        config.Init(this.battleManager);
        config.OnClose += ConfigDialog_OnClose;
        this.battleManager.SetPause(true);
    }

    private void ConfigDialog_OnClose(BattleConfigScript sender)
    {
        this.battleManager.SetPause(false);
    }

    /// <summary>
    /// 设置config的按钮状态
    /// </summary>
    public void SetConfigButtonStatus()
    {
        // Only the button's colour changes here. Whether the dialog opens is decided by CanPause
        // in ShowConfig.
        if (this.battleManager.CurrentStep == BattleManager.Step.PlayerLink)
        {
            this.btnConfigImg.color = configButtonEnableColor;
        }
        else
        {
            this.btnConfigImg.color = configButtonDisableColor;
        }
    }

    /// <summary>
    /// 展示玩家的属性
    /// </summary>
    public void ShowPlayerInfo()
    {
        if (!this.battleManager.CanPause())
        {
            return;
        }
        var playerinfo = Instantiate(playerinfoPrefab);
        playerinfo.Init();
        playerinfo.OnClose += Dialog_OnClose;
        this.battleManager.SetPause(true);
    }

    private void Dialog_OnClose(PlayerInfoDialogScript sender)
    {
        this.battleManager.SetPause(false);
    }

}
