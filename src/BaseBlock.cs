/*
 * Base component for blocks on the battle grid. Init places a block at grid coordinates and loads
 * shared prefabs into Global. It then calls the subclass's OnInit and SetUpgrade before it builds
 * the status display, background, collider and icon. Show returns the time at which the entry
 * animation ends. Hide, UpdatePosition and ShowRange run their own tweens and work with
 * BattleManager's Blocks list. The collider is switched off while a block is linked or waiting to
 * be destroyed. Buffs are kept in a list capped at four, which ActiveBuff runs through.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class BaseBlock : MonoBehaviour
{

    [SerializeField]
    private GameObject show;
    [SerializeField]
    private Sprite showIconNoCombat;
    [SerializeField]
    private bool showSameInCombat = true;
    /// <summary>
    /// Icon sorting order at rest. ReadyMove raises the icon to 100 and FinishMove puts this value
    /// back.
    /// </summary>
    protected int ShowObjectOrder = 10;
    /// <summary>
    /// Maximum tilt in degrees applied to the icon in Awake; zero leaves the icon upright.
    /// </summary>
    [SerializeField]
    private float RandomAngle;

    [SerializeField]
    private BlockQuality quality;
    [SerializeField]
    private string id;
    [SerializeField]
    private BlockAttr[] attr;
    [SerializeField]
    private int linkRange = 1;
    private int switchRange = 1;
    [SerializeField]
    private Vector2 battlePos;
    public bool Linked;
    [SerializeField]
    private bool needStepReady;

    List<BuffBase> bufflist = new List<BuffBase>();
    /// <summary>
    /// Set in Init from quality: 3 for Epic, 2 for Rare, 1 otherwise.
    /// </summary>
    private int activeExp = 1;
    [SerializeField] private AudioClip ShowClip;
    [SerializeField] private AudioClip LinkClip;
    [SerializeField] private AudioClip UnlinkClip;
    [SerializeField] private AudioClip ActiveClip;
    protected float showTime;

    public GameObject ShowObject
    {
        get
        {
            return show;
        }
    }
    public bool ShowSameInCombat
    {
        get
        {
            return showSameInCombat;
        }
    }
    public Sprite ShowIconNoCombat
    {
        get
        {
            return showIconNoCombat;
        }
    }
    public BlockQuality Quality
    {
        get
        {
            return quality;
        }
    }
    public string ID
    {
        get
        {
            return id;
        }
    }
    public string BlockName
    {
        get
        {
            return GetName();
        }
    }
    public string Desc { get { return GetDesc(); } }

    public int LinkRange
    {
        get { return linkRange; }
        protected set { linkRange = value; }
    }
    public BlockAttr[] Attr
    {
        get
        {
            return attr;
        }
    }
    /// <summary>
    /// A new GUID on each Init, so two blocks with the same ID still get distinct keys.
    /// </summary>
    public string BlockKey { get; private set; }

    public BlockType MainType { get; protected set; }
    public BlockType[] LinkFitType { get; protected set; }
    public BlockType LinkNextType { get; protected set; }

    public bool LinkFinishMove { get; protected set; }
    public int LinkFinishMax { get; protected set; }
    public int SwitchRange { get { return switchRange; } protected set { switchRange = value; } }

    public Vector2 BattlePos
    {
        get { return battlePos; }
        // Setting this also caches integer copies, truncated toward zero: (2.7, -0.5) gives
        // BattlePosX 2 and BattlePosY 0.
        set
        {
            battlePos = value;
            this.BattlePosX = (int)battlePos.x;
            this.BattlePosY = (int)battlePos.y;
        }
    }
    public int BattlePosX { get; private set; }
    public int BattlePosY { get; private set; }
    public UnityEngine.Object Backgound { get; protected set; }
    public int ShowPercent { get; set; }

    public Collider2D Coll { get; protected set; }
    public int ShowIndex { get; set; }

    public string LockFrom { get; set; }
    public int CurrentUpgrade { get; set; }

    public List<UpgradeModel> UpgradeList { get; protected set; }

    public BattleManager Battle_Manager { get; private set; }

    public List<BuffBase> BuffList
    {
        get { return bufflist; }
    }
    protected List<GameObject> RangeShowList { get; set; }

    public bool NeedStepReady { get { return needStepReady; } protected set { needStepReady = value; } }
    public int ActiveExp { get { return activeExp; } protected set { activeExp = value; } }
    /// <summary>
    /// Raised by CallRemoveEvent, with this block as the sender.
    /// </summary>
    public event BlockDelegate OnRemove;
    protected AudioSource Audio { get; private set; }
    protected AudioClip Showclip
    {
        get { return ShowClip; }
    }
    protected AudioClip Linkclip
    {
        get { return LinkClip; }
    }
    protected AudioClip Unlinkclip
    {
        get { return UnlinkClip; }
    }
    protected AudioClip Activeclip
    {
        get { return ActiveClip; }
    }

    private void Awake()
    {
        // Each block gets its own AudioSource, which the Play*Sound methods use.
        Audio = gameObject.AddComponent<AudioSource>();
        setDefaultAudio();
        if (RandomAngle > 0)
        {
            ShowObject.transform.Rotate(0, 0, UnityEngine.Random.Range(-RandomAngle, RandomAngle));
        }
    }
    /// <summary>
    /// Any clip left unset in the Inspector falls back to a shared default loaded from Resources.
    /// </summary>
    private void setDefaultAudio()
    {
        if (ShowClip == null)
        {
            this.ShowClip = Resources.Load(Global.DefaultShowSound) as AudioClip;
        }
        if (LinkClip == null)
        {
            this.LinkClip = Resources.Load(Global.DefaultLinkSound) as AudioClip;
        }
        if (UnlinkClip == null)
        {
            this.UnlinkClip = Resources.Load(Global.DefaultUnlinkSound) as AudioClip;
        }
        if (ActiveClip == null)
        {
            this.ActiveClip = Resources.Load(Global.DefaultActiveSound) as AudioClip;
        }
    }
    public void SetQuality(BlockQuality _quality)
    {
        this.quality = _quality;
    }

    /// <summary>
    /// LoadIcon must run before Show, because Show reads ShowObjectSprite. Returns the end time
    /// that Show reports, which in AttackBaseBlock is showdelay plus showTime.
    /// </summary>
    public float Init(float showdelay, BattleManager battleManager, float battlePosX, float battlePosY, Transform parent, int Upgrade = 0)
    {
        this.showTime = Global.defaultShowTime;
        this.Battle_Manager = battleManager;
        this.LinkFinishMove = false;
        this.LinkFinishMax = -1;
        this.CurrentUpgrade = Upgrade;
        this.BattlePos = new Vector2(battlePosX, battlePosY);
        this.transform.SetParent(parent);
        this.transform.localScale = new Vector2(Global.BattleBlockScale, Global.BattleBlockScale);
        // Converts grid cells to local position: cell (2, 3) with split s sits at (2s, 3s).
        float posx = BattlePos.x * Global.BattleBlockSplit;
        float posy = BattlePos.y * Global.BattleBlockSplit;
        this.transform.localPosition = new Vector2(posx, posy);
        this.UpgradeList = new List<UpgradeModel>();
        BlockKey = Guid.NewGuid().ToString();
        LockFrom = string.Empty;
        this.LoadComponent();
        this.OnInit();
        this.SetUpgrade();
        this.LoadBackground();
        this.LoadIcon();

        // Epic and Rare cannot both hold, so at most one override applies.
        ActiveExp = 1;

        if (Quality == BlockQuality.Epic)
        {
            ActiveExp = 3;
        }
        if (Quality == BlockQuality.Rare)
        {
            ActiveExp = 2;
        }
        return this.Show(showdelay);
    }

    private void LoadComponent()
    {
        // Prefabs are cached in Global and loaded only by the first block that finds them missing.
        if (Global.BlockBackground == null)
        {
            Global.BlockBackground = Resources.Load("Prefab/Block/background") as GameObject;
        }
        if (Global.BlockController == null)
        {
            Global.BlockController = Resources.Load("Prefab/Block/controller") as GameObject;
        }
        if (Global.BlockShadow == null)
        {
            Global.BlockShadow = Resources.Load("Prefab/Block/shadow") as GameObject;
        }
        if (Global.BlockRangeShow == null)
        {
            Global.BlockRangeShow = Resources.Load("Prefab/Block/rangeshow") as GameObject;
        }
        if (Global.BlockEnemyStatus == null)
        {
            Global.BlockEnemyStatus = Resources.Load("Prefab/Block/BlockStatus") as GameObject;
        }
        if (Global.EmojiShock == null)
        {
            Global.EmojiShock = Resources.Load("Prefab/Effect/Other/Shock") as GameObject;
        }
        if (Global.EmojiSleep == null)
        {
            Global.EmojiSleep = Resources.Load("Prefab/Effect/Other/Sleep") as GameObject;
        }
        this.blockStatus = GameObject.Instantiate(Global.BlockEnemyStatus).GetComponent<BlockStatusScript>();
        this.blockStatus.transform.SetParent(this.ShowObject.transform);
        this.blockStatus.transform.localPosition = Vector3.zero;
        // Uses the inverse of the icon's scale, so the status keeps scale 1 relative to the icon's
        // parent. An icon scale of 0.5 gives a status scale of 2.
        float posx = 1 / this.ShowObject.transform.localScale.x;
        float posy = 1 / this.ShowObject.transform.localScale.y;
        this.blockStatus.transform.localScale = new Vector3(posx, posy, 1);
        this.blockStatusCanvas = this.blockStatus.transform.GetComponentInChildren<Canvas>();
    }
    protected BlockStatusScript blockStatus { get; set; }
    protected Canvas blockStatusCanvas { get; set; }
    /// <summary>
    /// Needs blockStatus from LoadComponent and MainType from OnInit. The block type picks the
    /// border colour and the quality the back colour.
    /// </summary>
    protected void LoadBackground()
    {
        this.blockStatus.Init(this);
        GameObject background = (GameObject)Instantiate(Global.BlockBackground);
        background.transform.SetParent(this.transform);
        background.transform.localPosition = Vector3.zero;
        background.transform.localScale = Vector3.one;
        this.BackComponent = background.GetComponent<BlockBackgroundScript>();
        // The star marks an upgraded block, one whose CurrentUpgrade is above zero.
        bool star = false;
        Color bordercolor = Global.NatureBoder;
        Color backcolor = Global.NormalColor;
        if (CurrentUpgrade > 0)
        {
            star = true;
        }
        if (this.MainType == BlockType.Player)
        {
            bordercolor = Global.PlayerBlockColor;
        }
        else if (this.MainType == BlockType.Enemy)
        {
            EnemyBaseBlock enemyBlock = this as EnemyBaseBlock;
            bordercolor = Global.NormalEnemyBorder;
            // Normal enemies keep NormalColor; only Elite and Boss change the back colour.
            switch (enemyBlock.Enemyquality)
            {
                case EnemyQuality.Elite:
                    backcolor = Global.EliteColor;
                    break;
                case EnemyQuality.Boss:
                    backcolor = Global.BossColor;
                    break;
            }

        }
        else if (this.MainType == BlockType.Event)
        {
            bordercolor = Global.EventBlockColor;
        }
        else
        {
            bordercolor = Global.NatureBoder;
            // Quality colours the back only for blocks that are not Player, Enemy or Event; any
            // other quality keeps NormalColor.
            switch (this.Quality)
            {
                case BlockQuality.Epic:
                    backcolor = Global.EpicColor;
                    break;
                case BlockQuality.Rare:
                    backcolor = Global.RareColor;
                    break;
            }
        }
        this.BackComponent.Init(backcolor, bordercolor, star, this);
        // This prefab supplies Coll, the collider that the link and destroy methods switch on and
        // off.
        GameObject coll = (GameObject)Instantiate(Global.BlockController);
        coll.transform.SetParent(this.transform);
        coll.transform.localPosition = Vector3.zero;
        coll.transform.localScale = Vector3.one;
        this.Coll = coll.GetComponent<Collider2D>();
        coll.GetComponent<BattleControllerScript>().Init(this);
    }


    public BlockBackgroundScript BackComponent { get; protected set; }
    public SpriteRenderer ShowObjectSprite { get; protected set; }
    protected void LoadIcon()
    {
        this.ShowObjectSprite = this.show.GetComponent<SpriteRenderer>();
        this.ShowObjectSprite.sortingOrder = ShowObjectOrder;
    }
    /// <summary>
    /// Shrinks the block to zero over animationtime after delay, and returns the end time: delay
    /// 0.5 with the default 0.25 returns 0.75. When destory is set, the collider goes off as the
    /// tween starts. Then either the remove event fires, or the block is only dropped from
    /// Battle_Manager.Blocks. The object is destroyed destorydelay seconds after the tween
    /// completes.
    /// </summary>
    public float Hide(float delay, bool destory = true, bool needCallRemove = true, float animationtime = 0.25f, float destorydelay = 0f)
    {

        this.transform.LeanScale(Vector3.zero, animationtime).setOnComplete(()=> {
            if (destory)
            {
                Destroy(this.gameObject, destorydelay);
            }
        }).setOnStart(() =>
        {
             if (destory)
             {
                 this.WaitDestroy();
                 if (needCallRemove)
                 {
                     this.CallRemoveEvent();
                 }
                 else
                 {
                     if (this.Battle_Manager.Blocks.Contains(this))
                         this.Battle_Manager.Blocks.Remove(this);
                 }
             }
         
        }).setDelay(delay);
        return delay + animationtime;
    }

    public void UpdatePosition(float time, int YposChange)
    {
        // Moves the block down YposChange cells in world space. Grid Y is reduced as the tween
        // starts, so 5 with YposChange 2 becomes 3.
        float posy = this.transform.position.y - YposChange * Global.BattleBlockSplit;
        LeanTween.moveY(this.gameObject, posy, time).setEaseOutBack().setOnStart(() =>
        {
            this.BattlePos = new Vector2(this.BattlePos.x, this.BattlePos.y - YposChange);
        });
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public delegate void BlockDelegate(BaseBlock sender);
    protected abstract void OnInit();
    protected abstract void SetUpgrade();
    public abstract float Show(float delay);
    public abstract void DestorySelf();
    /// <summary>
    /// Disables the collider before notifying listeners, so a removed block stops taking collider
    /// hits.
    /// </summary>
    protected void CallRemoveEvent()
    {
        this.WaitDestroy();
        if (this.OnRemove != null)
        {
            this.OnRemove(this);
        }
    }

    public abstract string GetName();
    public abstract string GetBasicDesc();
    protected abstract int GetBasicDescValue();
    public abstract string GetDesc();
    public abstract BlockActiveModel ActiveTest();
    public abstract BlockActiveModel ActiveBlock();
    /// <summary>
    /// Default hooks: success, no waits, a 0.5 s activation and no destroy animation. Subclasses
    /// override these to change battle timing.
    /// </summary>
    public virtual BlockActiveResultType CheckActiveResult()
    {
        return BlockActiveResultType.Success;
    }



    public virtual float ActiveWaitBeforeMove()
    {
        return 0.0f;
    }

    public virtual float ActiveWaitBeforeNextStep()
    {
        return 0.0f;
    }

    public virtual float AciveAnimationTime()
    {
        return 0.5f;
    }

    /// <summary>
    /// By default, activation destroys the block at once; AttackBaseBlock replaces this with an
    /// animation.
    /// </summary>
    public virtual void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        Destroy(this.gameObject);
    }

    public virtual float DestoryAnimationTime()
    {
        return 0f;
    }




    /// <summary>
    /// Raises the icon and background above resting blocks while this block moves; FinishMove
    /// restores the resting orders.
    /// </summary>
    public virtual void ReadyMove()
    {
        this.ShowObjectSprite.sortingOrder = 100;
        this.BackComponent.ReadyMove();
    }

    public virtual void FinishMove()
    {
        this.ShowObjectSprite.sortingOrder = ShowObjectOrder;
        this.BackComponent.FinishMove();
    }
    public abstract void InfoInit(int upgrade = 0);

    /// <summary>
    /// Holds at most four buffs; any further buff is ignored. A live buff with the same ID absorbs
    /// the new one through AddSame and restarts if AddSame returns true, and the incoming object is
    /// then destroyed after 1 s. Buffs with IsWaitOver set do not count as a match, so a fresh copy
    /// is added beside them.
    /// </summary>
    public virtual void AddBuff(BuffBase buff)
    {
        if (this.BuffList.Count >= 4)
        {
            return;
        }
        BuffBase tempBuff = this.BuffList.FirstOrDefault(t => t.ID == buff.ID && !t.IsWaitOver);
        if (tempBuff == null)
        {
            buff.SetItemPlace();
            this.BuffList.Add(buff);
            this.blockStatus.AddBuff(buff);
            buff.BuffStart();
        }
        else
        {
            if (tempBuff.AddSame(buff))
            {
                tempBuff.BuffStart();
            }
            Destroy(buff.gameObject, 1f);
        }
    }

    public virtual void PlayShowSound()
    {
        AudioHelper.PlayOneShot(this.Audio, this.Showclip);
    }
    public virtual void PlayLinkSound()
    {
        AudioHelper.PlayOneShot(this.Audio, this.LinkClip);
    }
    public virtual void PlayUnlinkSound()
    {
        AudioHelper.PlayOneShot(this.Audio, this.UnlinkClip);
    }
    public virtual void PlayActiveSound()
    {
        AudioHelper.PlayOneShot(this.Audio, this.ActiveClip);
    }

    /// <summary>
    /// The default returns false and leaves delay unchanged.
    /// </summary>
    public virtual bool RunOnReady(ref float delay)
    {
        return false;
    }
    /// <summary>
    /// A disabled block shows the mask and stops taking collider hits.
    /// </summary>
    public void EnableLink(bool enable)
    {
        this.BackComponent.ShowMask(!enable, this);

        this.Coll.enabled = enable;
    }
    public void OverLink()
    {
        this.Linked = false;
    }
    /// <summary>
    /// A linked block's collider stays off until the block is unlinked.
    /// </summary>
    public void Link(bool islink)
    {
        this.Linked = islink;
        if (islink)
        {
            this.Coll.enabled = false;
        }
        else
        {
            this.Coll.enabled = true;
        }
    }
    public void Unlinkable(bool able)
    {
        this.Coll.enabled = able;
    }

    public void WaitDestroy()
    {
        this.Coll.enabled = false;
    }
    public void ResumeCollNormal()
    {
        this.Coll.enabled = true;
    }

    /// <summary>
    /// Swaps grid coordinates only; the transforms are not moved.
    /// </summary>
    public void SwitchBattlePos(BaseBlock other)
    {
        Vector2 temp = this.BattlePos;
        this.BattlePos = other.BattlePos;
        other.BattlePos = temp;
    }

    /// <summary>
    /// Marks every block within LinkRange on both axes, a square that includes this block:
    /// LinkRange 1 marks up to 9 cells. Each marker becomes a child of its target block and is
    /// tracked so HideRange can remove it.
    /// </summary>
    protected void ShowRange(int range)
    {
        if (this.RangeShowList == null)
        {
            this.RangeShowList = new List<GameObject>();
        }
        this.RangeShowList.Clear();
        var blocks = Battle_Manager.Blocks.FindAll(t => Mathf.Abs(t.BattlePos.x - BattlePos.x) <= LinkRange && Mathf.Abs(t.BattlePos.y - BattlePos.y) <= LinkRange);
        foreach (var block in blocks)
        {
            GameObject rangeShow = (GameObject)GameObject.Instantiate(Global.BlockRangeShow);
            rangeShow.transform.SetParent(block.transform);
            rangeShow.transform.localPosition = Vector3.zero;
            rangeShow.transform.localScale = Vector3.one;
            this.RangeShowList.Add(rangeShow);
        }
    }
    protected void HideRange()
    {
        if (this.RangeShowList != null && this.RangeShowList.Count > 0)
        {
            foreach (var obj in this.RangeShowList)
            {
                Destroy(obj.gameObject);
            }
            this.RangeShowList.Clear();
        }
    }
    /// <summary>
    /// Runs each buff once and returns the longest wait, so callers wait for the slowest buff.
    /// Destroyed buffs compare equal to null and are skipped.
    /// </summary>
    public virtual float ActiveBuff()
    {
        float buffwaittime = 0;
        foreach (BuffBase buff in this.BuffList)
        {
            if (buff == null)
            {
                continue;
            }
            float _buffwaittime = buff.BuffActive();
            if (_buffwaittime > buffwaittime)
            {
                buffwaittime = _buffwaittime;
            }
        }
        return buffwaittime;
    }
    /// <summary>
    /// Drops destroyed buffs that remain in the list as null entries.
    /// </summary>
    public void ClearBuff()
    {
        this.BuffList.RemoveAll(t => t == null);
    }
}
