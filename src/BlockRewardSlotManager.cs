/*
 * One card in the block screens. It shows a block, or an empty slot, plus a single button whose
 * label and click event depend on the SlotType given to Init. Selection raises OnPick. Equiped
 * raises OnReplace when the slot holds a block and OnPlace when it is empty. Upgrade raises
 * OnUpgrade, and DecideUpgrade spends UpgradeCoin and then raises OnDecideUpgrade. OnlyShow
 * collapses the button. Each event passes this slot, its block, BlockID and CurrentUpgrade. Owners
 * drive the button with ShowBtn, ShowNotReplaceBtn and HideBtn, which animate its vertical scale
 * between 0 and 1.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.UI;

public class BlockRewardSlotManager : MonoBehaviour {

    public delegate void ClickDelegate(BlockRewardSlotManager sender, BaseBlock block, string blockID, int currentUpgrade);

    public  Image qulityBorder;
    private SlotType slottype;
    public Sprite attackicon;
    public Sprite shieldicon;
    public Sprite coinicon;
    public Sprite potonicon;
    public Image border;
    public Image back;
    public Image icon;
    public Text title;
    public Image type;

    public Button btn;
    public Text btnText;

    public Text desc;
    public Image star;
    public Image starBorder;
    public Text attr;

    public Text basicdesc;
    public GameObject UpgradeCoinIcon;

    public event ClickDelegate OnPick;
    public event ClickDelegate OnReplace;
    public event ClickDelegate OnPlace;
    public event ClickDelegate OnUpgrade;

    public event ClickDelegate OnDecideUpgrade;

    public BaseBlock block;

    /// <summary>
    /// The number passed to Init and reported by the events. The star instead follows
    /// block.CurrentUpgrade.
    /// </summary>
    public int CurrentUpgrade;
    /// <summary>
    /// For DecideUpgrade slots this must be set before Init, which reads it for the label and the
    /// coin check.
    /// </summary>
    public int UpgradeCoin { get; set; }
    /// <summary>
    /// Empty slots report string.Empty.
    /// </summary>
    public string BlockID
    {
        get
        {
            if (block != null)
            {
                return block.ID;
            }
            return string.Empty;
        }
    }
    public void Init(BaseBlock _block, SlotType _slottype, int currentUpgrade=0)
    {
        CurrentUpgrade = currentUpgrade;

        block = _block;
        slottype = _slottype;


        if (block != null)
        {
            switch (block.MainType)
            {
                case BlockType.Attack:
                    type.sprite = attackicon;
                    break;
                case BlockType.Coin:
                    type.sprite = coinicon;
                    break;
                case BlockType.Defense:
                    type.sprite = shieldicon;
                    break;
                case BlockType.Potion:
                    type.sprite = potonicon;
                    break;
            }
            // The icon is the combat sprite when ShowSameInCombat is set. Otherwise it is
            // ShowIconNoCombat, falling back to the combat sprite when that is null.
            if (block.ShowSameInCombat)
            {
                icon.sprite = block.ShowObject.GetComponent<SpriteRenderer>().sprite;
            }
            else
            {
                if (block.ShowIconNoCombat != null)
                {
                    icon.sprite = block.ShowIconNoCombat;
                }
                else
                {
                    icon.sprite = block.ShowObject.GetComponent<SpriteRenderer>().sprite;
                }
                
            }
            title.text = block.BlockName;
            desc.text = block.Desc;
            basicdesc.text = block.GetBasicDesc();
            // The star is shown only for blocks above their base level.
            if (block.CurrentUpgrade > 0)//非基础
            {
                star.enabled = true;
                starBorder.enabled = true;
            }
            else
            {
                star.enabled = false;
                starBorder.enabled = false;
            }
            // For a quality outside the three cases, the border keeps the colour it already had.
            switch (block.Quality)
            {
                case BlockQuality.Normal:
                    qulityBorder.color=Global.NormalColor;
                    break;
                case BlockQuality.Rare:
                    qulityBorder.color=Global.RareColor;
                    break;
                case BlockQuality.Epic:
                    qulityBorder.color=Global.EpicColor;
                    break;
            }
        }
        else//空格子
        {
            type.enabled = false;
            icon.enabled = false;
            title.text = Local.GetCommonText(CommonText.Empty);
            desc.text = string.Empty;
            basicdesc.text = string.Empty;
           
            // Empty slots default to the Place label. An Equiped slot overwrites it with Replace
            // below, but the click still goes to Place.
            star.gameObject.SetActive(false);
            btnText.text = Local.GetCommonText(CommonText.Place);
            qulityBorder.color = Global.NormalColor;
        }
        if (slottype == SlotType.Selection)
        {
            btnText.text = Local.GetCommonText(CommonText.Pick);
            btnText.font = Local.GetFont();
            btn.onClick.AddListener(Pick);
        }
        else if (slottype == SlotType.Equiped)
        {
            btnText.text = Local.GetCommonText(CommonText.Replace);
            btnText.font = Local.GetFont();
            // A duration of 0 collapses the button at once, so Equiped buttons stay hidden until
            // the owner calls ShowBtn.
            LeanTween.scale(this.btn.gameObject, new Vector2(1,0),0);
            if (block != null)
            {
                btn.onClick.AddListener(Replace);
            }
            else//空格子是放置
            {
                btn.onClick.AddListener(Place);
            }
        }
        else if (slottype == SlotType.Upgrade)
        {
            btnText.text = Local.GetCommonText(CommonText.Select);
            btnText.font = Local.GetFont();
            btn.onClick.AddListener(Upgrade);
     
        }
        else if (slottype == SlotType.DecideUpgrade)
        {
            //显示金币
          var  upgrade = UpgradeCoin;

            btnText.text = "      "+upgrade;
            btnText.font = Local.GetFont();
            UpgradeCoinIcon.SetActive(true);
            //比较钱..够的话可以点击
            if(GameManager.Instance.PlayerInfo.Coin>=upgrade)
            {
                btn.onClick.AddListener(DecideUpgrade);
            }
            else
            {
                btn.GetComponent<Image>().color = new Color(200/255f, 200/255f, 200/255f);
            }             
        }
        else if(slottype==SlotType.OnlyShow)
        {
            LeanTween.scale(this.btn.gameObject, new Vector2(1, 0), 0);
        }



        // Attribute texts are joined with commas; two attributes give "A,B". Slots without
        // attributes keep the prefab's text.
        if(block!=null && block.Attr!=null && block.Attr.Length>0)
        {
            attr.text = string.Empty;
            for (int i = 0; i < block.Attr.Length;i++ )
            {
                var  attribute = block.Attr[i];
                if(attr.text==string.Empty)
                {
                    attr.text += Local.GetBlockAttrText(attribute);
                }
                else
                {
                    attr.text += ","+ Local.GetBlockAttrText(attribute);
                }
            }
        }
    }

    void DecideUpgrade()
    {
        // The coins are charged before listeners are notified.
        GameManager.Instance.PlayerInfo.UpgradeOnce(UpgradeCoin);
        if (OnDecideUpgrade != null)
        {
            OnDecideUpgrade(this,this.block, this.BlockID, CurrentUpgrade);
        }
    }

    void Upgrade() 
	{
        if (OnUpgrade != null)
        {
            OnUpgrade(this, this.block, this.BlockID, CurrentUpgrade);
        }
    }
    void Pick()
    {
        // The button collapses over 0.1 seconds so the same pick cannot be clicked again while it
        // animates.
        LeanTween.scale(this.btn.gameObject, new Vector2(1, 0), 0.1f);
        if (OnPick != null)
        {
            OnPick(this, this.block, this.BlockID, CurrentUpgrade); // invokes the delegate
        }
    }
    void Replace()
    {
        LeanTween.scale(this.btn.gameObject, new Vector2(1, 0), 0.1f);
        if (OnReplace != null)
        {
            OnReplace(this, this.block, this.BlockID, CurrentUpgrade); // invokes the delegate
        }
    }
    void Place()
    {
        LeanTween.scale(this.btn.gameObject, new Vector2(1, 0), 0.1f);
        if (OnPlace != null)
        {
            OnPlace(this, this.block, this.BlockID, CurrentUpgrade); // invokes the delegate
        }
    }

   public void ShowBtn()
    {
        LeanTween.scale(btn.gameObject, new Vector2(1, 1), 0.2f);
    }

    public void ShowNotReplaceBtn()
    {
        btnText.text = Local.GetCommonText(CommonText.CanNotReplace);
        btnText.font = Local.GetFont();
        btn.GetComponent<Image>().color = new Color(200/255f, 200/255f, 200/255f);
        // Clearing listeners keeps a disabled Replace or Place from firing while the greyed button
        // is visible.
        btn.onClick.RemoveAllListeners();
        LeanTween.scale(btn.gameObject, new Vector2(1, 1), 0.2f);
    }
   public void HideBtn()
   {
       // The 0.01-second duration makes hiding effectively immediate.
       LeanTween.scale(btn.gameObject, new Vector2(1, 0), 0.01f);
   }

    public enum SlotType
    {
        Selection,
        Equiped,
        Upgrade,
        DecideUpgrade,
        OnlyShow
    }
    public void DestroySelf()
    {
        // This only scales the card's height to 0 over 0.1 seconds. The GameObject is not
        // destroyed, and the completion callback does nothing.
        LeanTween.scaleY(this.gameObject, 0, 0.1f).setOnComplete(()=> {
           
        });
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
   
}
