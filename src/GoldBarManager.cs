/*
 * A coin tile worth 4 coins, or 6 after its single upgrade. Its activation animation shrinks the
 * tile and sends five coin sprites to the coin counter found on the UI canvas, playing the active
 * sound once per coin.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class GoldBarManager : CoinBaseBlock
{
    [SerializeField]
    private GameObject coinprefab;
    private int coin0 = 4;
    private int coin1 = 6;

    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            // Any non-zero upgrade level pays coin1, and ActiveTest and GetBasicDescValue use the
            // same rule.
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
        return Local.GetBlockText(BlockText.C_GoldBar);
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
        Transform transform = UICanvas.transform.Find("coinstatus").transform;
        BackComponent.Hide(0.25f);
        for (int i = 0; i < 5; i++)
        {
            float num = Random.Range(0f, 0.1f);
            GameObject coin = Instantiate(coinprefab);
            LeanTween.scale(coin.gameObject, new Vector3(0.3f, 0.3f), 0.5f).setDelay(num);
            coin.SetActive(value: false);
            // Random factors scale the midpoint of tile and counter about the world origin so each
            // path bends differently: x by 0.3 to 1.7, y by 0.9 to 1.1.
            float num2 = Random.Range(0.3f, 1.7f);
            float num3 = Random.Range(0.9f, 1.1f);
            Vector3 vector = new Vector3((transform.position.x + base.transform.position.x) / 2f, (transform.position.y + base.transform.position.y) / 2f);
            Vector3 vector2 = new Vector3(vector.x * num2, vector.y * num3);
            // The duplicated end points act as LeanTween spline control points, so each coin
            // starts on the tile and ends on the counter.
            Vector3[] array = new Vector3[5] { base.transform.position, base.transform.position, vector2, transform.position, transform.position };
            // Coins are created inactive, shown only when their delayed flight begins, and
            // destroyed when they arrive.
            LeanTween.moveSpline(coin.gameObject, array, 0.5f).setOnStart(delegate
            {
                coin.SetActive(value: true);
            }).setDelay(num).setEase(LeanTweenType.easeInQuad)
                .setOnComplete(delegate
                {
                    Object.Destroy(coin);
                });
            // Every one of the five coins plays the active sound.
            PlayActiveSound();
        }
        blockStatus.HideBuff();
    }
}
