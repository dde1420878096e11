/*
 * A coin tile that, when the tile linked right after it is an enemy, spends the player's coins to
 * strike that enemy instead of paying out. Otherwise it simply gives 2 coins. The same next-tile
 * test on Battle_Manager.CurrentLinked is repeated in CheckActiveResult, ActiveBlock,
 * ActiveWaitBeforeNextStep and ActivedAnimation, so the result, payout, wait and animation agree.
 * The strike runs in the cast coroutine: damage is the player's Damage times a per-level
 * multiplier, capped at the coins held. Those coins are deducted before the fire effect hits.
 * While this tile is selected, link events make it show its link range.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class GoldSmiteManager : CoinBaseBlock
{
    [SerializeField]
    private GameObject coinprefab;
    [SerializeField]
    private GameObject chargePrefab;
    [SerializeField]
    private GameObject firePrefab;
    [SerializeField]
    private AudioClip coinFireClip;
    [SerializeField]
    private AudioClip coinHitClip;
    /// <summary>
    /// times0, times1 and times2 are the damage multipliers for upgrade levels 0, 1 and 2. Level 1
    /// also spreads the hit to nearby enemies.
    /// </summary>
    private int coin = 2;
    private int times0 = 5;
    private int times1 = 8;
    private int times2 = 5;

    protected override void OnInit()
    {
        base.OnInit();
        // Sets the base link fields: next-link type EnemyOnly, finish-move on with a maximum of 1,
        // and range 3. That range is the value ShowRange receives below.
        LinkNextType = BlockType.EnemyOnly;
        LinkFinishMove = true;
        LinkFinishMax = 1;
        LinkRange = 3;
        // These handlers are added on init and removed when the tile is destroyed.
        Battle_Manager.OnLinkChange += Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver += Battle_Manager_OnLinkOver;
    }

    private void OnDestroy()
    {
        Battle_Manager.OnLinkChange -= Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver -= Battle_Manager_OnLinkOver;
    }

    private void Battle_Manager_OnLinkOver(BaseBlock currentSelect)
    {
        HideRange();
    }

    private void Battle_Manager_OnLinkChange(BaseBlock currentSelect)
    {
        // The range is shown only while this tile is the current selection, matched by BlockKey.
        // It is hidden for any other selection and when linking ends.
        if (currentSelect.BlockKey == BlockKey)
        {
            ShowRange(LinkRange);
        }
        else
        {
            HideRange();
        }
    }

    public override BlockActiveResultType CheckActiveResult()
    {
        int num = Battle_Manager.CurrentLinked.IndexOf(this);
        // Count >= num + 2 means at least one tile follows this one in the chain. When that tile
        // is an enemy, the link ends as a finish move instead of plain success.
        if (Battle_Manager.CurrentLinked.Count >= num + 2 && Battle_Manager.CurrentLinked[num + 1].MainType == BlockType.Enemy)
        {
            return BlockActiveResultType.FinishMove;
        }
        return BlockActiveResultType.Success;
    }

    public override BlockActiveModel ActiveBlock()
    {
        int num = Battle_Manager.CurrentLinked.IndexOf(this);
        if (Battle_Manager.CurrentLinked.Count >= num + 2 && Battle_Manager.CurrentLinked[num + 1].MainType == BlockType.Enemy)
        {
            // No coins are paid in strike mode; the only coin change is the negative deduction
            // made later in cast.
            return new BlockActiveModel() { Coin = 0 };
        }
        return new BlockActiveModel() { Coin = coin };
    }

    public override BlockActiveModel ActiveTest()
    {
        // The preview always reports the plain 2-coin payout, whatever follows in the chain.
        return new BlockActiveModel() { Coin = coin };
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.C_GoldSmiteDesc);
        }
        if (CurrentUpgrade == 1)
        {
            return Local.GetBlockText(BlockText.C_GoldSmiteDesc1);
        }
        return Local.GetBlockText(BlockText.C_GoldSmiteDesc2);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_GoldSmite);
    }

    protected override int GetBasicDescValue()
    {
        return coin;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 2 });
    }

    public override float ActiveWaitBeforeNextStep()
    {
        int num = Battle_Manager.CurrentLinked.IndexOf(this);
        if (Battle_Manager.CurrentLinked.Count >= num + 2 && Battle_Manager.CurrentLinked[num + 1].MainType == BlockType.Enemy)
        {
            // The 3 s wait covers the strike, whose damage lands about 2 s in: a 0.5 s pause, a 1
            // s charge and 0.5 s of fire travel.
            return 3f;
        }
        return 0f;
    }

    public override float AciveAnimationTime()
    {
        return 1f;
    }

    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        int num = Battle_Manager.CurrentLinked.IndexOf(this);
        if (Battle_Manager.CurrentLinked.Count >= num + 2 && Battle_Manager.CurrentLinked[num + 1].MainType == BlockType.Enemy)
        {
            StartCoroutine(cast(num, UICanvas, BlockContainer));
        }
        else
        {
            base.ActivedAnimation(UICanvas, BlockContainer);
        }
        // The buff display is hidden in both the strike and the plain case.
        blockStatus.HideBuff();
    }

    private IEnumerator cast(int currentindex, Canvas UICanvas, GameObject BlockContainer)
    {
        ShowObjectSprite.sortingOrder = 20;
        LeanTween.scale(ShowObjectSprite.gameObject, Vector2.zero, 0.25f);
        Transform icon = UICanvas.transform.Find("coinstatus").transform;
        BackComponent.Hide(0.25f);
        // Waits 0.5 s, past the tile's 0.25 s shrink, before starting the charge.
        yield return new WaitForSeconds(0.5f);
        int times = times0;
        if (CurrentUpgrade == 1)
        {
            times = times1;
        }
        else if (CurrentUpgrade == 2)
        {
            times = times2;
        }
        // The target and the damage are fixed here, before any of the waits that follow.
        EnemyBaseBlock enemy = Battle_Manager.CurrentLinked[currentindex + 1] as EnemyBaseBlock;
        // Example: Damage 3 at level 1 gives 3 × 8 = 24. With only 10 coins held the damage
        // becomes 10, and with 0 coins it is 0.
        int damage = GameManager.Instance.PlayerInfo.Damage * times;
        if (GameManager.Instance.PlayerInfo.Coin < damage)
        {
            damage = GameManager.Instance.PlayerInfo.Coin;
        }
        GameObject charge = Instantiate(chargePrefab);
        charge.transform.position = base.transform.position;
        charge.transform.localScale = Vector3.zero;
        LeanTween.scale(charge, Vector3.one, 1f);
        // Five coins fly from the counter to the tile, starting 0.2 s apart and taking 0.4 s each,
        // so the last arrives at 1.2 s. Meanwhile the charge grows to full size over 1 s.
        for (int j = 0; j < 5; j++)
        {
            GameObject coin = Instantiate(coinprefab);
            LeanTween.scale(coin.gameObject, new Vector3(0.3f, 0.3f), 0.2f).setDelay(j * 0.2f);
            coin.SetActive(value: false);
            float distant = Random.Range(1f, 2f);
            float height = Random.Range(0.9f, 1.1f);
            Vector3 vector = new Vector3((icon.position.x + base.transform.position.x) / 2f, (icon.position.y + base.transform.position.y) / 2f);
            Vector3 vector2 = new Vector3(vector.x * distant, vector.y * height);
            // This spline runs the other way from the payout animations, from the counter to the
            // tile, with duplicated ends as control points.
            Vector3[] array = new Vector3[5] { icon.position, icon.position, vector2, base.transform.position, base.transform.position };
            LeanTween.moveSpline(coin.gameObject, array, 0.4f).setOnStart(delegate
            {
                coin.SetActive(value: true);
            }).setDelay(j * 0.2f)
                .setEase(LeanTweenType.easeInQuad)
                .setOnComplete(delegate
                {
                    Object.Destroy(coin);
                });
        }
        // Plays the active sound ten times, 0.1 s apart, alongside the coin flight.
        StartCoroutine(playcoin());
        yield return new WaitForSeconds(1f);
        // After the 1 s charge, the coins are removed through a negative Coin result; then the
        // charge shrinks away in 0.05 s and is destroyed.
        GameManager.Instance.PlayerInfo.AddBlockActiveResult(new BlockActiveModel
        {
            Coin = -damage
        }, new AnimationConfig());
        LeanTween.scale(charge, Vector3.zero, 0.05f).setOnComplete(delegate
        {
            Destroy(charge);
        });
        // Levels 0 and 2 hit only the linked enemy. Level 1 hits every enemy that SearchNearby
        // returns around that enemy's position, passing 2 and BlockType.Enemy.
        if (CurrentUpgrade == 0 || CurrentUpgrade == 2)
        {
            AudioHelper.PlayOneShot(Audio, coinFireClip);
            MagicSoftFireEffectManager magicSoftFireEffectManager = Instantiate(firePrefab).GetComponent<MagicSoftFireEffectManager>();
            magicSoftFireEffectManager.Init(base.transform.position, enemy.transform.position, 0.5f, hasToWait: false);
            yield return new WaitForSeconds(0.5f);
            AudioHelper.PlayOneShot(Audio, coinHitClip);
            WoundResultType woundResult = WoundResultType.Normal;
            // Damage is applied only when GetWoundStatus returns true, and the wound result it
            // reports is passed on to DirectWound.
            if (enemy.GetWoundStatus(out woundResult))
            {
                enemy.DirectWound(Battle_Manager.Player, AcceptEffect: true, woundResult, damage);
            }
        }
        else
        {
            AudioHelper.PlayOneShot(Audio, coinFireClip);
            MagicSoftFireEffectManager magicSoftFireEffectManager = Instantiate(firePrefab).GetComponent<MagicSoftFireEffectManager>();
            magicSoftFireEffectManager.Init(base.transform.position, enemy.transform.position, 0.5f, hasToWait: false);
            yield return new WaitForSeconds(0.5f);
            AudioHelper.PlayOneShot(Audio, coinHitClip);
            List<BaseBlock> list = BlockHelper.SearchNearby(Battle_Manager.Blocks, enemy.BattlePos, 2, BlockType.Enemy);
            foreach (BaseBlock item in list)
            {
                // The type is checked again before the cast to EnemyBaseBlock.
                if (item.MainType == BlockType.Enemy)
                {
                    EnemyBaseBlock enemyBaseBlock = item as EnemyBaseBlock;
                    WoundResultType woundResult2 = WoundResultType.Normal;
                    if (enemyBaseBlock.GetWoundStatus(out woundResult2))
                    {
                        enemyBaseBlock.DirectWound(Battle_Manager.Player, AcceptEffect: true, woundResult2, damage);
                    }
                }
            }
        }
    }

    private IEnumerator playcoin()
    {
        for (int i = 0; i < 10; i++)
        {
            PlayActiveSound();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
