/*
 * Defines a potion that raises the player's maximum HP by 2, or 4 when upgraded. ActiveBlock
 * reports no recovery. The increase is applied only when the sprite's flight in ActivedAnimation
 * finishes, while ActiveTest reports the amount as HpRecover.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System;
using UnityEngine;

public class LifeInfusePotion : PotionBaseBlock
{
    private int add0 = 2;
    private int add1 = 4;
    private void Start()
    {
    }

    private void Update()
    {
    }

    public override BlockActiveModel ActiveBlock()
    {
        // Recovery is 0 here because the gain goes to HpMax, not to current HP.
        return new BlockActiveModel { HpRecover = 0 };
    }

    public override BlockActiveModel ActiveTest()
    {
        int add = add0;
        if (CurrentUpgrade == 1)
            add = add1;
        return new BlockActiveModel { HpRecover = add };
    }

    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        int add = add0;
        if (CurrentUpgrade == 1) add = add1;

        ShowObjectSprite.sortingOrder = 20;
        Transform target = UICanvas.transform.Find("status").transform.Find("hp").transform.Find("hplogo").transform;

        BackComponent.Hide();

        float random1 = UnityEngine.Random.Range(0.3f, 1.7f);
        float random2 = UnityEngine.Random.Range(0.9f, 1.1f);

        // The middle of the curve is the halfway point scaled by a random 0.3–1.7 in x and 0.9–1.1
        // in y, so a midpoint of (2, 4) with factors 1.5 and 1.0 gives (3, 4).
        Vector3 middle = new Vector3((target.position.x + this.transform.position.x) / 2f, (target.position.y + this.transform.position.y) / 2f, 0);
        Vector3 extra = new Vector3(middle.x * random1, middle.y * random2, 0);

        // The start and end are repeated because LeanTween's spline uses the first and last points
        // as control points, so the path begins and ends exactly at those positions.
        Vector3[] path2 = new Vector3[] { this.transform.position, this.transform.position, extra, target.position, target.position };

        LeanTween.moveSpline(ShowObjectSprite.gameObject, path2, 0.5f).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            // HpMax grows only after the 0.5 s flight to the HP icon completes.
            GameManager.Instance.PlayerInfo.HpMax += add;
        });

        LeanTween.scale(ShowObjectSprite.gameObject, new Vector2(0.1f, 0.1f), 0.5f);

        PlayActiveSound();
        blockStatus.HideBuff();
    }

    public override string GetDesc()
    {
        int add = add0;
        if (CurrentUpgrade == 1) add = add1;
        return string.Format(Local.GetBlockText(BlockText.H_LifeInfusePotionDesc), add);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_LifeInfusePotion);
    }

    protected override int GetBasicDescValue()
    {
        return 0;
    }

    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
    }
}
