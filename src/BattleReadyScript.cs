/*
 * Runs a pre-battle panel where the player spends coins from the saved UserInfo on bonuses for the
 * coming battle. The bonuses are HP, shield, attack and coin boosts applied to PlayerInfo, an
 * extra rare fifth block, and rerolls of the four normal blocks. Init wires the buttons once,
 * reads the WoodHouse building level to decide which boosts show and what things cost, and fills
 * four block slots from PlayerInfo.NormalBlocks. Each purchase deducts coins, saves UserInfo, and
 * re-runs the Check*Price methods, which raise OnCoinChange and disable or re-arm buttons by
 * affordability. Block swaps go through ChangeBlock, and the RandomOver coroutine brings the
 * hidden buttons back after the swap animation ends.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Script.Main;
using Assets.Script.Data;
using Assets.Script.Common;
using Assets.Script.Data.Model;

public class BattleReadyScript : MonoBehaviour
{
    /// <summary>
    /// BlockSprites, BlockButtons and BlockStars are parallel per-slot arrays. Slots 0-3 hold
    /// normal blocks and slot 4 is the fifth block, so each array needs five entries once AddBlock
    /// or a reroll after it runs.
    /// </summary>
    [SerializeField]
    private Image[] BlockSprites;
    [SerializeField]
    private Button[] BlockButtons;
    [SerializeField]
    private Image[] BlockStars;
    /// <summary>
    /// Holds the id shown in each slot. ChangeBlock reads the old id from here to find the owned
    /// entry it replaces. Init sizes it to the count taken from NormalBlocks, and AddBlock grows it
    /// to 5.
    /// </summary>
    private string[] BlockIDs;

    [SerializeField]
    private Button BtnBlockRandom;
    [SerializeField]
    private Text TextBlockRandom;

    /// <summary>
    /// Each boost container is collapsed to zero scale in Init when houseLv is below its threshold:
    /// 3 for HP, 5 for shield, 7 for attack and 8 for coin.
    /// </summary>
    [SerializeField]
    private GameObject HpContainer;
    [SerializeField]
    private Text HpShowText;
    [SerializeField]
    private Button BtnHpUp;
    [SerializeField]
    private Text TextHpUp;

    [SerializeField]
    private GameObject AttackContainer;
    [SerializeField]
    private Text AttackShowText;
    [SerializeField]
    private Button BtnAttackUp;
    [SerializeField]
    private Text TextAttackUp;

    [SerializeField]
    private GameObject ShieldContainer;
    [SerializeField]
    private Text ShieldShowText;
    [SerializeField]
    private Button BtnShieldUp;
    [SerializeField]
    private Text TextShieldUp;

    [SerializeField]
    private GameObject CoinContainer;
    [SerializeField]
    private Text CoinShowText;
    [SerializeField]
    private Button BtnCoinUp;
    [SerializeField]
    private Text TextCoinUp;

    [SerializeField]
    private Button BtnClose;
    [SerializeField]
    private Button BtnStart;

    [SerializeField]
    private Button BtnAddBlock;
    [SerializeField]
    private Text TextAddBlock;

    /// <summary>
    /// Collapsed to zero scale by Init and restored to full scale by AddBlock.
    /// </summary>
    [SerializeField]
    private GameObject FifthBlock;

    /// <summary>
    /// btnlv0 and btnlv1 form a two-way difficulty toggle. Init captures btnlv0's starting sprite
    /// as the checked look and btnlv1's as the unchecked look, so the scene must start with level 0
    /// shown as selected.
    /// </summary>
    [SerializeField]
    private Button btnlv0;
    [SerializeField]
    private Button btnlv1;
    [SerializeField]
    private Text lvContent;

    private AudioSource Audio;

    [SerializeField]
    private RandomAnimationScript randomAnimationPrefab;

    public delegate void ButtonDelegate(BattleReadyScript sender);
    public delegate void CoinChangeDelegate(BattleReadyScript sender);
    /// <summary>
    /// BlockShow always passes PlayerClass.Dwarf for the class argument.
    /// </summary>
    public delegate void BlockShowDelegate(string blockID, BaseBlock block,  PlayerClass playerClass,  int lv);

    public event ButtonDelegate OnStart;
    public event ButtonDelegate OnClose;
    /// <summary>
    /// Raised at the start of every Check*Price call, so listeners hear about each coin change,
    /// including the initial checks in Init.
    /// </summary>
    public event CoinChangeDelegate OnCoinChange;
    public event BlockShowDelegate OnBlockShow;

    /// <summary>
    /// A purchase is allowed when UserInfo.Coin is at least its price; the comparisons are strict
    /// less-than. RandomBlockPrice is set in Init from houseLv.
    /// </summary>
    private int AddBlockPrice = 25;
    private int RandomBlockPrice;

    /// <summary>
    /// The WoodHouse building level, which stays 0 if the user has no WoodHouse. It also sets the
    /// star chance in ChangeBlock: 10 from level 4 and 30 from level 9.
    /// </summary>
    private int houseLv;
    private int hpUp = 10;
    private int ShieldUp = 5;
    private int AttackUp = 2;
    private int hpUpPrice = 50;
    private int ShieldUpPrice = 50;
    private int AttackUpPrice = 50;
    private int CoinUpPrice = 50;
    /// <summary>
    /// Used in seconds both as the lifetime of each spawned swap animation and as the RandomOver
    /// delay, so the buttons come back when the animations are gone.
    /// </summary>
    private float animationTime = 6.0f;
    /// <summary>
    /// Only 0 or 1 is reached through the toggle. It is public so it can be preset before Init,
    /// which copies it into PlayerInfo.CurrentGameLevel.
    /// </summary>
    public int GameLevel;

    Sprite spriteCheck;
    Sprite spriteUncheck;
    bool hasInit = false;
    /// <summary>
    /// These flags make each boost and the fifth block a single purchase. Nothing in this class
    /// clears them.
    /// </summary>
    bool hasCoinUp = false;
    bool hasAttackUp = false;
    bool hasShieldUp = false;
    bool hasHpUp = false;
    bool hasAddBlock = false;

    /// <summary>
    /// The hasInit guard keeps repeated calls from stacking duplicate listeners. The slot loop
    /// always indexes 0-3, so PlayerInfo.NormalBlocks must contain at least four entries.
    /// </summary>
    public void Init()
    {
        if (hasInit)
            return;

        Audio = GetComponent<AudioSource>();

        BtnClose.onClick.AddListener(Close);
        BtnStart.onClick.AddListener(StartGame);

        PlayerInfoModel playerInfo = GameManager.Instance.PlayerInfo;
        UserInfoModel userInfo = GameManager.Instance.UserInfo;
        // If the key is missing, houseLv keeps its default of 0, which hides every boost and
        // leaves the reroll price at 50.
        if (userInfo.BuildingList.ContainsKey(BuildingType.WoodHouse))
            houseLv = userInfo.BuildingList[BuildingType.WoodHouse];

        //block
        List<PlayerOwnedBlock> tempBlocks = GameManager.Instance.PlayerInfo.NormalBlocks.Take(4).ToList();

        BlockIDs = new string[tempBlocks.Count];

        for (int i = 0; i < 4; i++)
        {
            // The sprite and id are read from the prefab's BaseBlock component after InfoInit(0).
            var block= (tempBlocks[i].BlockPrefab as GameObject).GetComponent<BaseBlock>();
            block.InfoInit(0);
            BlockSprites[i].sprite = block.ShowObject.GetComponent<SpriteRenderer>().sprite;
            BlockIDs[i] = block.ID;

            if (tempBlocks[i].BlockLv > 0)
            {
                BlockStars[i].Show();
            }
            else
                BlockStars[i].Hide();

            // The level is copied into a per-iteration local so each button's lambda keeps its own
            // slot's value; block is likewise declared inside the loop.
            var blockLv = tempBlocks[i].BlockLv;
            BlockButtons[i].onClick.AddListener(() =>
            {
                BlockShow(block.ID, block, blockLv);
            }
            );
        }
        TextAddBlock.text = AddBlockPrice.ToString();
        FifthBlock.transform.localScale = Vector3.zero;

        //random
        if (houseLv >= 6)
            RandomBlockPrice = 25;
        else
            RandomBlockPrice = 50;
        TextBlockRandom.text = RandomBlockPrice.ToString();

        //levelup
        HpShowText.text = "+" + hpUp;
        TextHpUp.text = hpUpPrice.ToString();
        if (houseLv < 3)
        {
            HpContainer.transform.localScale = Vector3.zero;
        }

        ShieldShowText.text = "+" + ShieldUp;
        TextShieldUp.text = ShieldUpPrice.ToString();
        if (houseLv < 5)
        {
            ShieldContainer.transform.localScale = Vector3.zero;
        }
        AttackShowText.text = "+" + AttackUp;
        TextAttackUp.text = AttackUpPrice.ToString();
        if (houseLv < 7)
        {
            AttackContainer.transform.localScale = Vector3.zero;
        }
        // The coin boost shows "+50" because the bonus it adds to PlayerInfo.Coin equals its
        // price.
        CoinShowText.text = "+" + CoinUpPrice;
        TextCoinUp.text = CoinUpPrice.ToString();
        if (houseLv < 8)
        {
            CoinContainer.transform.localScale = Vector3.zero;
        }

        lvContent.text = Local.GetLevelText(LevelText.Lv0Content);
        btnlv0.onClick.AddListener(setLv0);
        btnlv1.onClick.AddListener(setLv1);
        spriteCheck = btnlv0.GetComponent<Image>().sprite;
        spriteUncheck = btnlv1.GetComponent<Image>().sprite;
        GameManager.Instance.PlayerInfo.CurrentGameLevel = GameLevel;

        // Arms or greys out every purchase button against the current coin total; each call also
        // raises OnCoinChange.
        CheckRandomPrice();
        CheckUpPrice();
        CheckAddPrice();

        hasInit = true;
    }

    /// <summary>
    /// Sets Button.enabled, so disabled buttons ignore clicks but keep their current look.
    /// </summary>
    public void setButtonEnable(bool isEnable)
    {
        BtnAddBlock.enabled = isEnable;
        BtnBlockRandom.enabled = isEnable;
        BtnClose.enabled = isEnable;
        BtnStart.enabled = isEnable;
        foreach(var btn in BlockButtons)
            btn.enabled = isEnable;
        BtnAttackUp.enabled = isEnable;
        BtnShieldUp.enabled = isEnable;
        BtnHpUp.enabled = isEnable;
        BtnCoinUp.enabled = isEnable;
        btnlv0.enabled = isEnable;
        btnlv1.enabled = isEnable;
    }

    /// <summary>
    /// Only acts when switching away from level 0, so clicking the already selected button changes
    /// nothing. It swaps the two captured sprites and updates the description text and PlayerInfo.
    /// </summary>
    private void setLv1()
    {
        if (GameLevel == 0)
        {
            GameLevel = 1;
            btnlv1.GetComponent<Image>().sprite = spriteCheck;
            btnlv0.GetComponent<Image>().sprite = spriteUncheck;
            lvContent.text = Local.GetLevelText(LevelText.Lv1Content);
            GameManager.Instance.PlayerInfo.CurrentGameLevel = GameLevel;
        }
    }
    
    /// <summary>
    /// The mirror of setLv1: it acts only when the current level is 1.
    /// </summary>
    private void setLv0()
    {
        if (GameLevel == 1)
        {
            GameLevel = 0;
            btnlv0.GetComponent<Image>().sprite = spriteCheck;
            btnlv1.GetComponent<Image>().sprite = spriteUncheck;
            lvContent.text = Local.GetLevelText(LevelText.Lv0Content);
            GameManager.Instance.PlayerInfo.CurrentGameLevel = GameLevel;
        }
    }

    private void Close()
    {
        if (OnClose != null)
        {
            OnClose(this);
        }
    }

    private void StartGame()
    {
        if (OnStart != null)
        {
            OnStart(this);
        }
    }

    private void BlockShow(string id, BaseBlock block, int lv)
    {
        if (OnBlockShow != null)
        {
            OnBlockShow(id, block, PlayerClass.Dwarf, lv);
        }
    }
    

    private void SetLoadingRandomBtn()
    {
    }

    /// <summary>
    /// The listener is removed before it may be re-added, so repeated checks leave at most one
    /// AddBlock listener. Example: with 20 coins against a price of 25, the button is disabled,
    /// greyed and its price turns red.
    /// </summary>
    private void CheckAddPrice()
    {
        if (OnCoinChange != null)
        {
            OnCoinChange(this);
        }

        BtnAddBlock.onClick.RemoveListener(AddBlock);

        UserInfoModel userInfo = GameManager.Instance.UserInfo;
        if (userInfo.Coin < AddBlockPrice)
        {
            BtnAddBlock.enabled = false;
            BtnAddBlock.GetComponent<Image>().color = new Color(0.5372549f, 0.5372549f, 0.5372549f);
            TextAddBlock.color = new Color(1f, 0f, 0f);
        }
        else
        {
            BtnAddBlock.enabled = true;
            BtnAddBlock.onClick.AddListener(AddBlock);
        }
    }

    private void CheckRandomPrice()
    {
        if (OnCoinChange != null)
        {
            OnCoinChange(this);
        }

        // Same remove-then-add pattern as CheckAddPrice, which keeps a single RandomBlock listener
        // however often this runs.
        BtnBlockRandom.onClick.RemoveListener(RandomBlock);

        UserInfoModel userInfo = GameManager.Instance.UserInfo;
        if (userInfo.Coin < RandomBlockPrice)
        {
            BtnBlockRandom.enabled = false;
            BtnBlockRandom.GetComponent<Image>().color = new Color(0.5372549f, 0.5372549f, 0.5372549f);
            TextBlockRandom.color = new Color(1f, 0f, 0f);
        }
        else
        {
            BtnBlockRandom.enabled = true;
            BtnBlockRandom.onClick.AddListener(RandomBlock);
        }
    }


    /// <summary>
    /// Every boost listener is removed first, then re-added only for boosts the player can still
    /// afford. The hasXxxUp flags inside the handlers stop a second purchase even while a listener
    /// is attached.
    /// </summary>
    private void CheckUpPrice()
    {
        if (OnCoinChange != null)
        {
            OnCoinChange(this);
        }

        UserInfoModel userInfo = GameManager.Instance.UserInfo;

        BtnHpUp.onClick.RemoveListener(HpUpEvent);
        BtnShieldUp.onClick.RemoveListener(ShieldUpEvent);
        BtnAttackUp.onClick.RemoveListener(AttackUpEvent);
        BtnCoinUp.onClick.RemoveListener(CoinUpEvent);

        if (userInfo.Coin < hpUpPrice)
        {
            BtnHpUp.enabled = false;
            BtnHpUp.GetComponent<Image>().color = new Color(0.5372549f, 0.5372549f, 0.5372549f);
            TextHpUp.color = new Color(1f, 0f, 0f);
        }
        else
        {
            BtnHpUp.onClick.AddListener(HpUpEvent);
        }

        if (userInfo.Coin < ShieldUpPrice)
        {
            BtnShieldUp.enabled = false;
            BtnShieldUp.GetComponent<Image>().color = new Color(0.5372549f, 0.5372549f, 0.5372549f);
            TextShieldUp.color = new Color(1f, 0f, 0f);
        }
        else
        {
            BtnShieldUp.onClick.AddListener(ShieldUpEvent);
        }
        
        if (userInfo.Coin < AttackUpPrice)
        {
            BtnAttackUp.enabled = false;
            BtnAttackUp.GetComponent<Image>().color = new Color(0.5372549f, 0.5372549f, 0.5372549f);
            TextAttackUp.color = new Color(1f, 0f, 0f);
        }
        else
        {
            BtnAttackUp.onClick.AddListener(AttackUpEvent);
        }
        
        if (userInfo.Coin < CoinUpPrice)
        {
            BtnCoinUp.enabled = false;
            BtnCoinUp.GetComponent<Image>().color = new Color(0.5372549f, 0.5372549f, 0.5372549f);
            TextCoinUp.color = new Color(1f, 0f, 0f);
        }
        else
        {
            BtnCoinUp.onClick.AddListener(CoinUpEvent);
        }
    }

    /// <summary>
    /// The flag is set before any work so a second click is a no-op. The button is collapsed, the
    /// price is deducted from UserInfo and saved, the other buttons are rechecked, and only then is
    /// the bonus applied to PlayerInfo.
    /// </summary>
    private void CoinUpEvent()
    {
        if (!hasCoinUp)
        {
            hasCoinUp = true;
            LeanTween.scaleY(BtnCoinUp.gameObject, 0, 0.1f);

            // Coins come from the persistent UserInfo and are saved right away. The bonus goes to
            // the battle-side PlayerInfo instead, so spending and gaining touch different models.
            GameManager.Instance.UserInfo.Coin -= CoinUpPrice;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            CheckUpPrice();
            CheckRandomPrice();
            CheckAddPrice();
            GameManager.Instance.PlayerInfo.Coin += CoinUpPrice;
            // After purchase the label switches from "+50" to the new PlayerInfo total, shown in
            // green. Example: a coin total of 30 becomes 80.
            CoinShowText.text = GameManager.Instance.PlayerInfo.Coin.ToString();
            CoinShowText.color = new Color(0, 0.6f, 0);
        }
    }
    private void AttackUpEvent()
    {
        if (!hasAttackUp)
        {
            hasAttackUp = true;
            LeanTween.scaleY(BtnAttackUp.gameObject, 0, 0.1f);

            GameManager.Instance.UserInfo.Coin -= AttackUpPrice;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            CheckUpPrice();
            CheckRandomPrice();
            CheckAddPrice();
            GameManager.Instance.PlayerInfo.Damage += AttackUp;
            AttackShowText.text = GameManager.Instance.PlayerInfo.Damage.ToString();
            AttackShowText.color = new Color(0, 0.6f, 0);
        }
    }
    private void ShieldUpEvent()
    {
        if (!hasShieldUp)
        {
            hasShieldUp = true;
            LeanTween.scaleY(BtnShieldUp.gameObject, 0, 0.1f);

            GameManager.Instance.UserInfo.Coin -= ShieldUpPrice;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            CheckUpPrice();
            CheckRandomPrice();
            CheckAddPrice();
            GameManager.Instance.PlayerInfo.ShieldMax += ShieldUp;
            ShieldShowText.text = GameManager.Instance.PlayerInfo.ShieldMax.ToString();
            ShieldShowText.color = new Color(0, 0.6f, 0);
        }
    }
    private void HpUpEvent()
    {
        if (!hasHpUp)
        {
            hasHpUp = true;
            LeanTween.scaleY(BtnHpUp.gameObject, 0, 0.1f);

            GameManager.Instance.UserInfo.Coin -= hpUpPrice;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            CheckUpPrice();
            CheckRandomPrice();
            CheckAddPrice();
            GameManager.Instance.PlayerInfo.HpMax += hpUp;
            HpShowText.text = GameManager.Instance.PlayerInfo.HpMax.ToString();
            HpShowText.color = new Color(0, 0.6f, 0);
        }
    }

    /// <summary>
    /// Start, Close, Add and Random are collapsed while the swap animation plays. RandomOver
    /// restores them, except the Add button, which stays hidden because hasAddBlock is now true.
    /// </summary>
    private void AddBlock()
    {
        if (!hasAddBlock)
        {
            FifthBlock.transform.localScale = Vector3.one;
            LeanTween.scaleY(BtnStart.gameObject, 0, 0.01f);
            LeanTween.scaleY(BtnClose.gameObject, 0, 0.01f);
            LeanTween.scaleY(BtnAddBlock.gameObject, 0, 0.01f);
            LeanTween.scaleY(BtnBlockRandom.gameObject, 0, 0.01f);

            hasAddBlock = true;

            GameManager.Instance.UserInfo.Coin -= AddBlockPrice;
            UserData.SaveUserInfo(GameManager.Instance.UserInfo);
            CheckUpPrice();
            CheckRandomPrice();

            PlayerInfoModel playerInfo = GameManager.Instance.PlayerInfo;
            List<string> BlockList0 = playerInfo.NormalBlocks.Select(t=>t.BlockID).ToList();

            // Ordering by fresh Guids gives a random permutation, and First then picks one rare
            // id; First throws if AllRareBlockList is empty.
            List<string> BlockList = Global.AllRareBlockList.OrderBy(x => System.Guid.NewGuid()).ToList();
            UserInfoModel userInfo = GameManager.Instance.UserInfo;
           
            var newid = BlockList.First();
                // The resize must come before ChangeBlock(4, ...) or the index would be out of
                // range. The new fifth entry is null, so ChangeBlock removes nothing from
                // RareBlocks.
                System.Array.Resize(ref BlockIDs, 5);
                ChangeBlock(4, newid, 0);

            // The coroutine is started by name, so it depends on the method being called exactly
            // RandomOver.
            StartCoroutine("RandomOver");
        }
    }

    /// <summary>
    /// Rerolls can repeat. The button is disabled and collapsed here, and RandomOver re-arms it
    /// only if coins still cover RandomBlockPrice.
    /// </summary>
    private void RandomBlock()
    {
        LeanTween.scaleY(BtnStart.gameObject, 0, 0.01f);
        LeanTween.scaleY(BtnClose.gameObject, 0, 0.01f);
        if (!hasAddBlock)
            LeanTween.scaleY(BtnAddBlock.gameObject, 0, 0.01f);

        GameManager.Instance.UserInfo.Coin -= RandomBlockPrice;
        UserData.SaveUserInfo(GameManager.Instance.UserInfo);
        BtnBlockRandom.enabled = false;
        LeanTween.scaleY(BtnBlockRandom.gameObject, 0, 0.1f);
        CheckUpPrice();
        CheckAddPrice();

        PlayerInfoModel playerInfo = GameManager.Instance.PlayerInfo;
        // One shuffled normal list feeds all four slots; each slot then takes the first shuffled
        // id starting with its own prefix character.
        List<string> BlockList = Global.AllNormalBlockList.OrderBy(x => System.Guid.NewGuid()).ToList();

        UserInfoModel userInfo = GameManager.Instance.UserInfo;
        int length = 4;
        int[] dd = { 0, 1, 2, 3 };
        // The fifth slot joins the reroll only after AddBlock has bought it.
        if (hasAddBlock)
        {
            length = 5;
            dd = new int[] { 0, 1, 2, 3, 4 };
        }

        foreach (var d in dd)
        {
            var newid = string.Empty;
            switch (d)
            {
                case 0:
                    // First throws if no normal id has the required prefix.
                    newid = BlockList.Where(t => t.StartsWith("2")).First();
                    break;
                case 1:
                    newid = BlockList.Where(t => t.StartsWith("3")).First();
                    break;
                case 2:
                    newid = BlockList.Where(t => t.StartsWith("4")).First();
                    break;
                case 3:
                    newid = BlockList.Where(t => t.StartsWith("5")).First();
                    break;
                case 4:
                    // The fifth slot draws from the rare list rather than the normal list.
                    newid = Global.AllRareBlockList.OrderBy(x => System.Guid.NewGuid()).ToList().First();
                    break;
            }

            ChangeBlock(d, newid, 0);
        }
        StartCoroutine("RandomOver");
    }

    /// <summary>
    /// Waits the same animationTime that ChangeBlock gives each animation before re-checking prices
    /// and scaling the collapsed buttons back to full height.
    /// </summary>
    IEnumerator RandomOver()
    {
        yield return new WaitForSeconds(animationTime);
        CheckRandomPrice();
        CheckAddPrice();
        LeanTween.scaleY(BtnBlockRandom.gameObject, 1, 0.1f);
        LeanTween.scaleY(BtnStart.gameObject, 1, 0.1f);
        LeanTween.scaleY(BtnClose.gameObject, 1, 0.1f);
        if (!hasAddBlock)
            LeanTween.scaleY(BtnAddBlock.gameObject, 1, 0.1f);
    }
    
    /// <summary>
    /// Plays a swap animation for the slot, may upgrade the new block, updates the owned block list
    /// and rebinds the slot's button. The animation is parented to the slot's container at local
    /// origin and scale one, and destroyed after animationTime.
    /// </summary>
    private void ChangeBlock(int index, string newid,int lv)
    {
        string oldID = BlockIDs[index];
        
        BaseBlock newblock = (BlockHelper.GetBlockPrefabByID(newid,PlayerClass.Dwarf) as GameObject).GetComponent<BaseBlock>();
        newblock.InfoInit(0);
        RandomAnimationScript ca = (RandomAnimationScript)Instantiate(randomAnimationPrefab);
        ca.transform.SetParent(BlockSprites[index].transform.parent);
        ca.transform.localPosition = Vector3.zero;
        ca.transform.localScale = Vector3.one;
        ca.Init(BlockSprites[index].sprite, newblock.ShowObject.GetComponent<SpriteRenderer>().sprite);
        Destroy(ca.gameObject, animationTime);

        int randomRate=0;
        int upgradeLv=0;

        if (houseLv >= 9)
            randomRate = 30;
        else if (houseLv >= 4)
            randomRate = 10;

        // Random.Range with ints returns 0 to 100 inclusive, so a rate of 10 passes 11 of 101
        // values, about 10.9%. Even a rate of 0 passes on a roll of 0, about 1 in 101.
        if (UnityEngine.Random.Range(0, 101) <= randomRate)
            upgradeLv = 1;
        if (upgradeLv > 0)
            BlockStars[index].Show();
        else
            BlockStars[index].Hide();

        // Slots 0-3 update NormalBlocks. Only the first entry with the old id is removed, and the
        // new block is appended at the end, so the list order, and what Init's Take(4) would read,
        // shifts.
        if (index < 4)
        {
            List<PlayerOwnedBlock> list = GameManager.Instance.PlayerInfo.NormalBlocks;
            var item = list.Find(t => t.BlockID == oldID);
            if (item != null)
            {
                list.Remove(item);
            }
            list.Add(new PlayerOwnedBlock
            {
                BlockID = newid,
                BlockLv = upgradeLv,
                BlockPrefab = BlockHelper.GetBlockPrefabByID(newid,PlayerClass.Dwarf)
            });
        }
        else
        {
            List<PlayerOwnedBlock> list = GameManager.Instance.PlayerInfo.RareBlocks;
            // The fifth slot's first fill has no old id, so removal is skipped and the rare block
            // is simply added.
            if (!string.IsNullOrEmpty(oldID))
            {
                var item = list.Find(t => t.BlockID == oldID);
                if(item!=null)
                    list.Remove(item);
            }
            list.Add(new PlayerOwnedBlock
            {
                BlockID = newid,
                BlockLv = upgradeLv,
                BlockPrefab = BlockHelper.GetBlockPrefabByID(newid, PlayerClass.Dwarf)
            });
        }

        BlockIDs[index] = newid;
        BlockSprites[index].sprite = newblock.ShowObject.GetComponent<SpriteRenderer>().sprite;
        // RemoveAllListeners drops the lambda added in Init or in an earlier swap. The new lambda
        // captures this call's block and star level.
        BlockButtons[index].onClick.RemoveAllListeners();
        BlockButtons[index].onClick.AddListener(() =>
        {
            BlockShow(newblock.ID, newblock, upgradeLv);
        }
        );
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
