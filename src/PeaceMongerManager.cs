/*
 * Defines a coin block that, when its activation animation plays, converts nearby defense blocks
 * into coin blocks. It fades itself out, then sends an icon from its own position to each defense
 * block within distance 1. When an icon arrives, the defense block is hidden and replaced by a
 * coin block chosen by that block's quality, placed with this block's upgrade level. The coin it
 * reports for activation comes from the coin field.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class PeaceMongerManager : CoinBaseBlock
{
    private int coin;

    [SerializeField]
    private GameObject iconprefab;

    /// <summary>
    /// Replacement prefabs are chosen by the converted block's quality. The normal prefab also
    /// serves as the fallback for any other quality.
    /// </summary>
    [SerializeField]
    private CoinBaseBlock normalCoinPrefab;

    [SerializeField]
    private CoinBaseBlock rareCoinPrefab;

    [SerializeField]
    private CoinBaseBlock epicCoinPrefab;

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
            return Local.GetBlockText(BlockText.C_PeaceMongerDesc);
        else
            return Local.GetBlockText(BlockText.C_PeaceMongerDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_PeaceMonger);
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

    public override float ActiveWaitBeforeMove()
    {
        return 0.5f;
    }

    public override float AciveAnimationTime()
    {
        return 0.5f;
    }

    /// <summary>
    /// Scales and fades this block's sprite over 0.25 seconds while the back component hides. This
    /// runs alongside the conversion tweens.
    /// </summary>
    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        ShowObjectSprite.sortingOrder = 20;
        LeanTween.scale(ShowObjectSprite.gameObject, new Vector3(1.5f, 1.5f), 0.25f);
        LeanTween.value(gameObject, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.25f).setOnUpdate((Color val) =>
        {
            ShowObjectSprite.color = val;
        });
        BackComponent.Hide(0.25f, 0);

        var blocks = BlockHelper.SearchNearby(Battle_Manager.Blocks, BattlePos, 1, BlockType.Defense);

        foreach (var block in blocks)
        {
            if (block.MainType == BlockType.Defense)
            {
                CoinBaseBlock prefab = null;
                if (block.Quality == BlockQuality.Normal)
                {
                    prefab = normalCoinPrefab;
                }
                else if (block.Quality == BlockQuality.Rare)
                {
                    prefab = rareCoinPrefab;
                }
                else if (block.Quality == BlockQuality.Epic)
                {
                    prefab = epicCoinPrefab;
                }

                // Each converted block gets its own icon, which starts at this block's position.
                GameObject coin = Instantiate(iconprefab);

                coin.transform.position = transform.position;

                // A random start delay of up to 0.1 seconds keeps the icons from moving in
                // lockstep. The scale and move tweens use the same delay, so they start together.
                float delay = Random.Range(0, 0.1f);
                // The scale tween runs 0.26 seconds against 0.25 seconds for the move, so the icon
                // is destroyed just after it reaches the block.
                LeanTween.scale(coin.gameObject, new Vector2(0.3f, 0.3f), 0.26f).setOnComplete(() =>
                {
                    Destroy(coin);
                }).setOnStart(() =>
                {
                    PlayActiveSound();
                }).setDelay(delay);

                LeanTween.move(coin.gameObject, block.transform.position, 0.25f).setOnComplete(() =>
                {
                    block.Hide(0, true, false, 0.25f);
                    // Replacement happens in the move tween's completion, so it waits for the
                    // icon's arrival. The new coin block inherits CurrentUpgrade.
                    Battle_Manager.SetSingleBlock(prefab != null ? prefab : normalCoinPrefab, block.BattlePos, CurrentUpgrade);
                }).setDelay(delay);

            }
        }

        blockStatus.HideBuff();
    }
}
