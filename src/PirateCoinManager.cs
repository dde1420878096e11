/*
 * Defines a coin block that grants one coin on activation. Its animation then pulls extra coins
 * from adjacent enemies. For each enemy within distance 1, a coin sprite flies from that enemy to
 * the "coinstatus" object under the UI canvas. On arrival the sprite adds 1 combat coin at upgrade
 * 0, or 2 otherwise. At upgrade 1 each enemy also takes a direct wound of 1 when GetWoundStatus
 * allows it.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.UI;

public class PirateCoinManager : CoinBaseBlock
{
    [SerializeField]
    private GameObject coinprefab;
    private int coin = 1;
    private int coinTake0 = 1;
    private int coinTake1 = 2;
    private int damage1 = 1;

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel()
        {
            Coin = coin
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {
            Coin = coin
        };
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return Local.GetBlockText(BlockText.C_PirateCoinDesc);
        else
            return Local.GetBlockText(BlockText.C_PirateCoinDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_PirateCoin);
    }

    protected override int GetBasicDescValue()
    {
        return coin;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
    }

    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        base.ActivedAnimation(UICanvas, BlockContainer);
        var blocks = BlockHelper.SearchNearby(Battle_Manager.Blocks, BattlePos, 1, BlockType.Enemy);

        // With no adjacent enemy, only the base animation runs and no extra coin is added.
        if (blocks != null && blocks.Count > 0)
        {
            var coinstatus = UICanvas.transform.Find("coinstatus").transform;
            for (int i = 0; i < blocks.Count; i++)
            {
                if (CurrentUpgrade == 1)
                {
                    //造成真实伤害
                    var enemy = blocks[i] as EnemyBaseBlock;

                    WoundResultType resultType = WoundResultType.Normal;
                    // GetWoundStatus decides whether the wound lands and supplies the result type
                    // passed to DirectWound.
                    var canWound = enemy.GetWoundStatus(out resultType);

                    if (canWound)
                    {
                        enemy.DirectWound(Battle_Manager.Player, canWound, resultType, 1);
                    }
                }

                var delay = Random.Range(0, 0.1f);
                // The coin starts inactive at the enemy's position. It becomes visible only when
                // the delayed move tween starts, so it does not sit idle during the random delay.
                GameObject coin = Instantiate(coinprefab);
                LeanTween.scale(coin.gameObject, new Vector3(0.3f, 0.3f), 0.5f).setDelay(delay);
                coin.SetActive(false);
                coin.transform.position = blocks[i].transform.position;

                // The easeInQuad ease accelerates the coin toward the UI counter over 0.5 seconds.
                // The coin is added on completion, so the total rises only as each coin lands.
                LeanTween.move(coin.gameObject, coinstatus.transform.position, 0.5f).setOnStart(() =>
                {
                    coin.SetActive(true);
                }).setDelay(delay).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
                {
                    PlayActiveSound();

                    Destroy(coin);
                    if (CurrentUpgrade == 0)
                    {
                        GameManager.Instance.PlayerInfo.AddCombatCoin(1, new AnimationConfig());
                    }
                    else
                    {
                        GameManager.Instance.PlayerInfo.AddCombatCoin(2, new AnimationConfig());
                    }
                });
            }
        }

        blockStatus.HideBuff();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
