/*
 * Shows the end-of-battle result screen: it turns this battle's coins, kills, elite kills and boss
 * kills into reward rows, adds their sum to the user's coin balance and animates the rows in. Init
 * is the entry point, and its order matters: InitUI builds the win or lose banner and the button,
 * GetScore computes and banks the reward, then the Show coroutine reveals one row every half
 * second. Show also keeps the number label of the total row, which the ad bonus handlers and
 * GetCoin later read. Clicking the button flies a coin to the counter, hides the panel and loads
 * the main menu.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;


public class BattleResultManager : MonoBehaviour
{
    private BattleManager battleManager;
    /// <summary>
    /// Set once by Init. It picks the banner and the button label, and decides whether a win-reward
    /// row doubles the total.
    /// </summary>
    private bool IsWin;
    [SerializeField]
    private SpriteRenderer Mask;
    public ResultWinShowScript winshow;
    public ReultLoseShowScript loseShow;

    [SerializeField]
    private GameObject CoinItem;
    [SerializeField]
    private GameObject CoinItemContainer;
    [SerializeField]
    private Button btn;
    [SerializeField]
    private Canvas MainCanvas;
    [SerializeField]
    private GameObject CoinLogo;
    [SerializeField]
    private Text CoinNum;
    [SerializeField]
    private GameObject coinPrefab;

    [SerializeField]
    private RewardedAdsButton btnReward;

    [SerializeField]
    private YomobScript btnYomobReward;

    private List<GameObject> coinList = new List<GameObject>();

    private Text TotalCoinText;
    /// <summary>
    /// Running reward sum built by GetScore. After a win it is already doubled, and both ad bonuses
    /// are fractions of this final value.
    /// </summary>
    private int totalcoin = 0;

    private void Awake()
    {
        // Pads the balance to five digits, so 123 shows as 00123. The line below parks the coin
        // logo at x 800 with zero duration until Show slides it in to x 200.
        CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft( 5 , '0' );
        LeanTween.moveLocalX(CoinLogo.gameObject, 800, 0);
    }

    public void Init(bool isWin, BattleManager _battleManager)
    {
        battleManager = _battleManager;

        IsWin = isWin;
        InitUI();
        var scorelist = GetScore();
        StartCoroutine(Show(scorelist));
    }

    /// <summary>
    /// Each row's value is added to totalcoin as the row is built. Coins count one each, kills one
    /// each, elite kills three each and boss kills ten each, and a row appears only when its source
    /// is above zero. Example: 5 coins, 3+2 kills, 1 elite and 1 boss give 5+5+3+10 = 23; a win
    /// adds a 23 reward row and the total row shows 46.
    /// </summary>
    private List<ScoreItem> GetScore()
    {
        List<ScoreItem> list = new List<ScoreItem>();

        if (GameManager.Instance.PlayerInfo.Coin > 0)
        {
            ScoreItem item = new ScoreItem(Local.GetCommonText(CommonText.GetScore_Coin), GameManager.Instance.PlayerInfo.Coin, Color.white);
            list.Add(item);
            totalcoin += item.ItemCoin;
        }
        if (GameManager.Instance.PlayerInfo.TotalKill + battleManager.TotalKills > 0)
        {
            ScoreItem item = new ScoreItem(Local.GetCommonText(CommonText.GetScore_Kills), GameManager.Instance.PlayerInfo.TotalKill + battleManager.TotalKills, Color.white);
            list.Add(item);
            totalcoin += item.ItemCoin;
        }
        if (GameManager.Instance.PlayerInfo.TotalEliteKill + battleManager.EliteKills > 0)
        {
            ScoreItem item = new ScoreItem(Local.GetCommonText(CommonText.GetScore_Elite), (GameManager.Instance.PlayerInfo.TotalEliteKill + battleManager.EliteKills) * 3, Color.white);
            list.Add(item);
            totalcoin += item.ItemCoin;
        }
        if (GameManager.Instance.PlayerInfo.BossKill > 0)
        {
            ScoreItem item = new ScoreItem(Local.GetCommonText(CommonText.GetScore_Boss), GameManager.Instance.PlayerInfo.BossKill * 10, Color.white);
            list.Add(item);
            totalcoin += item.ItemCoin;
        }

        if (IsWin)
        {
            ScoreItem item = new ScoreItem(Local.GetCommonText(CommonText.GetScore_WinReward), totalcoin, Color.green);
            list.Add(item);
            // Adding totalcoin to itself doubles it, so the total row equals the listed rows plus
            // the win reward.
            totalcoin += totalcoin;
        }

        ScoreItem total = new ScoreItem(Local.GetCommonText(CommonText.GetScore_TotalScore), totalcoin, Color.yellow, true);
        list.Add(total);

        // The reward is banked here, before any animation runs, so the balance already includes it
        // when GetCoin later redraws the counter.
        GameManager.Instance.UserInfo.Coin += totalcoin;

        battleManager.SaveResult(IsWin);

        return list;
    }

    private void InitUI()
    {
        MainCanvas.transform.localPosition = new Vector3(0,20);

        if (IsWin)
        {
            btn.GetComponentInChildren<Text>().text = Local.GetCommonText(CommonText.Continue);
            // Overwrites the prefab reference with the new instance, so the later winshow.run()
            // acts on the banner actually on screen; the lose branch does the same.
            winshow = UnityEngine.Object.Instantiate(winshow);
            winshow.transform.SetParent(MainCanvas.transform);
            winshow.transform.localScale = Vector3.one;
            winshow.transform.localPosition = Vector3.zero;
            winshow.Init();
        }
        else
        {
            btn.GetComponentInChildren<Text>().text = Local.GetCommonText(CommonText.Back);
            loseShow = UnityEngine.Object.Instantiate(loseShow);
            loseShow.transform.SetParent(MainCanvas.transform);
            loseShow.transform.localScale = Vector3.one;
            loseShow.transform.localPosition = Vector3.zero;
            loseShow.Init();
        }

        btn.GetComponentInChildren<Text>().font = Local.GetFont();

        btn.onClick.AddListener(click);
        // Collapsing the button to zero height keeps it hidden until Show has listed every row,
        // including the total whose label GetCoin reads.
        LeanTween.scaleY(btn.gameObject, 0, 0f);
    }

    private void click()
    {
        // Dropping the listener first means further clicks do nothing while the exit animation and
        // scene load run.
        btn.onClick.RemoveAllListeners();

        GetCoin();

        // Timeline from the click: the coin flight takes 0.5 s, the panel and mask start leaving
        // at 1 s and finish at 1.3 s, and Jump loads the main menu at 1.5 s.
        Hide(1f);

        string pageToLoad = SceneHelper.SCENE_MainMenu;

        StartCoroutine(Jump(pageToLoad));

    }

    private IEnumerator Jump(string Scene)
    {
        yield return new WaitForSeconds(1.5f);

        SceneHelper.SceneLoadAsync(Scene);
    }

    private IEnumerator Show(List<ScoreItem> list)
    {
        LeanTween.value(Mask.gameObject, new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), 0.3f).setOnUpdate((Color val) =>
        {
            Mask.color = val;
        });
        LeanTween.moveLocalY(MainCanvas.gameObject, -2f, 0.3f);
        yield return new WaitForSeconds(0.3f);

        if (IsWin)
        {
            StartCoroutine(winshow.run());
        }
        else
        {
            StartCoroutine(loseShow.run());
        }


        foreach (var item in list)
        {
            yield return new WaitForSeconds(0.5f);
            var reward = GameObject.Instantiate(CoinItem);
            var itemname = reward.transform.Find("scoretiitle").GetComponent<Text>();

            var itemnum = reward.transform.Find("scorenum").GetComponent<Text>();

            itemnum.color = itemname.color = item.ItemColor;
            itemname.text = item.ItemName;
            itemnum.text = item.ItemCoin.ToString();
            // An ad button is attached only to the total row, and only when that total is at least
            // 50. The ad provider set in GameManager decides which button is used.
            if (item.IsTotal && item.ItemCoin >= 50)
            {
                if(GameManager.Instance.ADtype == ADType.UnityAds)
                {
                    btnReward = GameObject.Instantiate(btnReward);
                    btnReward.OnAdsHalfSuccess += BtnReward_OnAdsHalfSuccess;
                    btnReward.OnAdsSuccess += BtnReward_OnAdsSuccess;
                    btnReward.transform.position = new Vector3(350, 0);
                    btnReward.transform.SetParent(reward.transform);
                    btnReward.transform.localScale = Vector3.one;
                }
                else if(GameManager.Instance.ADtype == ADType.Yomob)
                {
                    btnYomobReward = GameObject.Instantiate(btnYomobReward);
                    btnYomobReward.transform.position = new Vector3(0, 0);
                    btnYomobReward.transform.SetParent(reward.transform);
                    btnYomobReward.transform.localScale = Vector3.one;
                }
            }
                
            reward.transform.SetParent(CoinItemContainer.transform);
            reward.transform.localScale = Vector3.one;

            coinList.Add(reward);

            if (item.IsTotal)
            {
                TotalCoinText = itemnum;
            }

        }

        yield return new WaitForSeconds(0.5f);
        LeanTween.moveLocalX(CoinLogo.gameObject, 200, 0.5f);
        LeanTween.scaleY(btn.gameObject, 1, 0.2f);
    }

    /// <summary>
    /// Grants a bonus of half the total: a total of 60 counts the label up from 60 to 90, adds 30
    /// to the balance and saves it. The handler unsubscribes itself, so later success events from
    /// the same button add nothing.
    /// </summary>
    private void BtnReward_OnAdsSuccess(RewardedAdsButton sender)
    {
        if (TotalCoinText != null)
        {
            btnReward.OnAdsSuccess -= BtnReward_OnAdsSuccess;
            int addnum = (int)(totalcoin * 0.5f);
            LeanTween.value(totalcoin, totalcoin + (addnum), 0.5f).setOnUpdate((float val) =>
            {
                TotalCoinText.text = ((int)val).ToString();
            });
            GameManager.Instance.UserInfo.Coin += (addnum);
            Assets.Script.Data.UserData.SaveUserInfo(GameManager.Instance.UserInfo);
        }
    }

    /// <summary>
    /// Works like the full reward but pays a quarter, truncated by the int cast. A total of 60
    /// gives 15, and a total of 50 gives 12.
    /// </summary>
    private void BtnReward_OnAdsHalfSuccess(RewardedAdsButton sender)
    {
        if (TotalCoinText != null)
        {
            btnReward.OnAdsHalfSuccess -= BtnReward_OnAdsHalfSuccess;
            var rewardone = CoinItemContainer.transform.GetChild(CoinItemContainer.transform.childCount - 1);

            int addnum = (int)(totalcoin * 0.25f);
            LeanTween.value(totalcoin, totalcoin + (addnum), 0.5f).setOnUpdate((float val) =>
            {
                TotalCoinText.text = ((int)val).ToString();
            });
            GameManager.Instance.UserInfo.Coin += (addnum);
            Assets.Script.Data.UserData.SaveUserInfo(GameManager.Instance.UserInfo);
        }
    }

    private void Hide(float delay)
    {
        LeanTween.moveLocalY(MainCanvas.gameObject, 20, 0.3f).setDelay(delay);

        LeanTween.value(Mask.gameObject, new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), 0.3f).setOnUpdate((Color val) =>
        {
            Mask.color = val;
        }).setDelay(delay);
    }

    private void GetCoin()
    {


        var coinmove = GameObject.Instantiate(coinPrefab);
        float randomx = UnityEngine.Random.Range(0.3f, 1.7f);
        float randomy = UnityEngine.Random.Range(-0.5f, 0.5f);

        // Midpoint between the coin logo and the total label. Scaling its x by 0.3 to 1.7 and its
        // y by -0.5 to 0.5 gives a random bend point, e.g. midpoint (4, 2) with factors 1.0 and
        // 0.25 becomes (4, 0.5).
        Vector3 wincenter = new Vector3((CoinLogo.transform.position.x + TotalCoinText.transform.position.x) / 2, (CoinLogo.transform.position.y + TotalCoinText.transform.position.y) / 2, 0);

        Vector3 randomcenter = new Vector3(wincenter.x * randomx, wincenter.y * randomy, 0);

        // LeanTween splines use the first and last points as control handles, so the start and end
        // are repeated to make the coin really begin here and land on the logo.
        Vector3[] vs = new Vector3[] {transform.position,transform.position, randomcenter , CoinLogo.transform.position, CoinLogo.transform.position }; //路径关键坐标  

        LeanTween.moveSpline(coinmove.gameObject, vs, 0.5f).setEase(LeanTweenType.easeInQuint).setOnComplete(() =>
        {
            
            Destroy(coinmove.gameObject);
            CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft(5,'0');
        });
    }

    private void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// One result row. IsTotal marks the summary row, which can carry the ad button and supplies
    /// TotalCoinText.
    /// </summary>
    class ScoreItem
    {
        public ScoreItem(string name, int coin, Color color,bool istotal = false)
        {
            ItemName = name;
            ItemCoin = coin;
            ItemColor = color;
            IsTotal = istotal;
        }

        public string ItemName { get; set; }
        public int ItemCoin { get; set; }

        public Color ItemColor { get; set; }

        public bool IsTotal { get; set; }
    }
}
