/*
 * A coin tile worth 10 coins, or 15 after its single upgrade. Its activation animation shrinks the
 * tile and sends ten coin sprites along curved paths to the coin counter on the UI canvas.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class DiamondManager : CoinBaseBlock
{
    [SerializeField]
    private GameObject coinprefab;
    private int coin0 = 10;
    private int coin1 = 15;

    public override BlockActiveModel ActiveBlock()
    {
        // Any non-zero upgrade level pays coin1, and ActiveTest and GetBasicDescValue use the same
        // rule.
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel() { Coin = coin0 };
        }
        return new BlockActiveModel() { Coin = coin1 };
    }

    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel() { Coin = coin0 };
        }
        return new BlockActiveModel() { Coin = coin1 };
    }

    public override string GetDesc()
    {
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_Diamond);
    }

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
        {
            return coin0;
        }
        return coin1;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
    }

    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        ShowObjectSprite.sortingOrder = 20;
        LeanTween.scale(ShowObjectSprite.gameObject, Vector2.zero, 0.25f);
        // The coin counter is looked up by the child name coinstatus on the canvas on every
        // activation. Its world position is the end of every coin's path.
        Transform transform = UICanvas.transform.Find("coinstatus").transform;
        BackComponent.Hide(0.25f);
        for (int i = 0; i < 10; i++)
        {
            float num = Random.Range(0f, 0.1f);
            GameObject coin = Instantiate(coinprefab);
            LeanTween.scale(coin.gameObject, new Vector3(0.3f, 0.3f), 0.5f).setDelay(num);
            coin.SetActive(value: false);
            float num2 = Random.Range(0.3f, 1.7f);
            float num3 = Random.Range(0.9f, 1.1f);
            // The bend point is the midpoint of tile and counter, with x scaled by 0.3 to 1.7 and
            // y by 0.9 to 1.1 about the world origin. For example, midpoint (3, 3) with factors
            // 0.5 and 1.0 gives (1.5, 3).
            Vector3 vector = new Vector3((transform.position.x + base.transform.position.x) / 2f, (transform.position.y + base.transform.position.y) / 2f);
            Vector3 vector2 = new Vector3(vector.x * num2, vector.y * num3);
            // The first and last points are repeated because a LeanTween spline treats its end
            // points as control points, so the path runs from the tile to the counter.
            Vector3[] array = new Vector3[5] { base.transform.position, base.transform.position, vector2, transform.position, transform.position };
            // Each coin stays inactive through its random 0 to 0.1 s delay, appears when its
            // flight starts, and is destroyed on arrival.
            LeanTween.moveSpline(coin.gameObject, array, 0.5f).setOnStart(delegate
            {
                coin.SetActive(value: true);
            }).setDelay(num).setEase(LeanTweenType.easeInQuad)
                .setOnComplete(delegate
                {
                    Object.Destroy(coin);
                });
            // i / 2 is 0 only for i = 0 and 1, so the active sound plays for the first two coins
            // only.
            if (i / 2 == 0)
            {
                PlayActiveSound();
            }
        }
        blockStatus.HideBuff();
    }
}
