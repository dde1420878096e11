/*
 * Runs a stat-reward screen where the player picks up to maxSelect (2) of four boosts: max HP,
 * damage, max shield or coins. Init records the counter label's prefix, shows the "+N" amounts and
 * wires the buttons. Each boost applies its amount to PlayerInfo, shows the new total in green,
 * collapses its own button and calls CheckOver. CheckOver counts picks and, at the limit,
 * collapses whatever is left and raises OnOver. Skip raises OnOver at once without granting
 * anything.
 */
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.UI;

public class StageReward2Manager : MonoBehaviour
{

    [SerializeField]
    private Text HpShowText;
    [SerializeField]
    private Button BtnHpUp;

    [SerializeField]
    private Text AttackShowText;
    [SerializeField]
    private Button BtnAttackUp;

    [SerializeField]
    private Text ShieldShowText;
    [SerializeField]
    private Button BtnShieldUp;

    [SerializeField]
    private Text CoinShowText;
    [SerializeField]
    private Button BtnCoinUp;

    [SerializeField]
    private Text selectText;
    [SerializeField]
    private Button btnskip;

    /// <summary>
    /// The number of boosts taken so far, compared against maxSelect in CheckOver.
    /// </summary>
    private int selected = 0;
    private int hpUpNum = 5;
    private int ShieldUpNum = 5;
    private int attackUpNum = 1;
    private int coinUpNum = 25;
    /// <summary>
    /// The label's original text, kept so the counter can be re-appended on each pick, for example
    /// prefix + "1/2".
    /// </summary>
    private string selectinfo;
    private int maxSelect = 2;

    public delegate void StatusChangeDelegate(StageReward2Manager sender);
    public event StatusChangeDelegate OnOver;

    public void Init()
    {
        // Captures the label before the counter is added, so later updates rebuild from the prefix
        // instead of stacking counters.
        selectinfo = selectText.text;
        selectText.text = selectinfo + selected + "/" + maxSelect;

        HpShowText.text = "+" + hpUpNum.ToString();
        AttackShowText.text = "+" + attackUpNum.ToString();
        ShieldShowText.text = "+" + ShieldUpNum.ToString();
        CoinShowText.text = "+" + coinUpNum.ToString();

        BtnHpUp.onClick.AddListener(HpUp);
        BtnAttackUp.onClick.AddListener(AttackUp);
        BtnShieldUp.onClick.AddListener(ShieldUp);
        BtnCoinUp.onClick.AddListener(CoinUp);
        btnskip.onClick.AddListener(Skip);
    }

    void Skip()
    {
        if (OnOver != null) OnOver(this);
    }

    /// <summary>
    /// Each boost handler calls this after disabling its own button, so once the limit is hit the
    /// enabled flags show which buttons are still on offer and need collapsing.
    /// </summary>
    void CheckOver()
    {
        selected++;
        selectText.text = selectinfo+selected + "/" + maxSelect;
        // With maxSelect 2, the second pick ends the screen. The skip button is hidden too, so
        // OnOver is raised only once from this path.
        if (selected >= maxSelect)
        {
            if (BtnCoinUp.enabled)
            {
                BtnCoinUp.enabled = false;
                LeanTween.scaleY(BtnCoinUp.gameObject, 0, 0.1f);
            }
            if (BtnAttackUp.enabled)
            {
                BtnAttackUp.enabled = false;
                LeanTween.scaleY(BtnAttackUp.gameObject, 0, 0.1f);
            }
            if (BtnHpUp.enabled)
            {
                BtnHpUp.enabled = false;
                LeanTween.scaleY(BtnHpUp.gameObject, 0, 0.1f);
            } 
            if (BtnShieldUp.enabled)
            {
                BtnShieldUp.enabled = false;
                LeanTween.scaleY(BtnShieldUp.gameObject, 0, 0.1f);
            }
            btnskip.enabled = false;
            LeanTween.scaleY(btnskip.gameObject, 0, 0.1f);
            if (OnOver != null) OnOver(this);
        }

    }

    /// <summary>
    /// The coin label switches from the "+25" preview to the new coin total. Disabling the button
    /// marks this reward as taken for CheckOver.
    /// </summary>
    void CoinUp()
    {
        GameManager.Instance.PlayerInfo.Coin += coinUpNum;
        CoinShowText.text = GameManager.Instance.PlayerInfo.Coin.ToString();
        CoinShowText.color = new Color(0f, 0.6f, 0f);
        BtnCoinUp.enabled = false;
        LeanTween.scaleY(BtnCoinUp.gameObject, 0, 0.1f);
        CheckOver();
    }

    void ShieldUp()
    {
        // The shield boost raises only the maximum, not the current shield.
        GameManager.Instance.PlayerInfo.ShieldMax += ShieldUpNum;
        ShieldShowText.text = GameManager.Instance.PlayerInfo.ShieldMax.ToString();
        ShieldShowText.color = new Color(0f, 0.6f, 0f);
        BtnShieldUp.enabled = false;
        LeanTween.scaleY(BtnShieldUp.gameObject, 0, 0.1f);
        CheckOver();
    }

    void AttackUp()
    {
        // Damage rises by attackUpNum (1), and the label then shows the resulting damage value.
        GameManager.Instance.PlayerInfo.Damage += attackUpNum;
        AttackShowText.text = GameManager.Instance.PlayerInfo.Damage.ToString();
        AttackShowText.color = new Color(0f,0.6f,0f);
        BtnAttackUp.enabled = false;
        LeanTween.scaleY(BtnAttackUp.gameObject, 0, 0.1f);
        CheckOver();
    }

    void HpUp()
    {
        // Only the maximum HP changes here; current HP is not healed.
        GameManager.Instance.PlayerInfo.HpMax += hpUpNum;
        HpShowText.text = GameManager.Instance.PlayerInfo.HpMax.ToString();
        HpShowText.color = new Color(0f, 0.6f, 0f);
        BtnHpUp.enabled = false;
        LeanTween.scaleY(BtnHpUp.gameObject, 0, 0.1f);
        CheckOver();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
