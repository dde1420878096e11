/*
 * In any run mode except Active, shows coins flying from the target to the origin along a
 * LeechPathScript path, and takes coins from a player target. The hundreds and higher digits of
 * Param give the coins to take; the last two digits give how many coin visuals fly. The coins are
 * taken at once, without waiting for the visuals to land.
 */
using Assets.Script.Data.Model;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Main;
using UnityEngine;

public class StealCoinEffectScript : BaseSubEffect
{
    [SerializeField]
    private GameObject leechPathPrefab;

    [SerializeField]
    private GameObject coinPrefab;

    public override void Run(RunMode runMode)
    {
        if (runMode == RunMode.Active)
        {
        }
        else
        {
            // With Param 1508, 8 coin visuals fly and steal takes 15 coins.
            var Param2 = Param % 100;
            transform.position = Target.transform.position;
            GameObject leechPath = Instantiate(leechPathPrefab);
            leechPath.transform.SetParent(transform);
            leechPath.transform.localPosition = Vector2.zero;
            leechPath.transform.localRotation = new Quaternion(0, 0, 0, 0);

            LeechPathScript leechPathScript = leechPath.GetComponent<LeechPathScript>();
            leechPathScript.Init(Param);
            // leechPath is parented before this rotation, so the path turns with the effect and
            // the waypoints read below already follow the target-to-origin direction.
            var t = Origin.transform.position - Target.transform.position;
            transform.Rotate(new Vector3(0, 0, 1), Assets.Script.Common.CalculationHelper.AngleSigned(transform.right, t, new Vector3(0, 0, 1)));
            for (int i = 0; i < Param2; i++)
            {
                GameObject leechblood = Instantiate(coinPrefab);
                float scale = Random.Range(0.1f, 0.3f);
                float delay = Random.Range(0, 0.5f);
                leechblood.transform.localScale = new Vector3(scale, scale);
                // The sprite and trail sit on a child named coin, which the prefab must contain.
                SpriteRenderer sprite = leechblood.transform.Find("coin").GetComponent<SpriteRenderer>();
                sprite.Hide();
                sprite.Show(0.05f, 0, 1);
                TrailRenderer trail = leechblood.transform.Find("coin").GetComponent<TrailRenderer>();
                trail.widthCurve = new AnimationCurve(new Keyframe(0, scale), new Keyframe(1, 0));
                // The trail turns on only when the tween starts, so a coin waiting out its random
                // delay of up to half a second draws no trail.
                trail.enabled = false;
                Vector2 p3; Vector2 p4;
                if (Random.Range(0.0f, 1.0f) >= 0.5)
                {
                    p3 = leechPathScript.p1up.transform.position.Shift(0.5f, 0.5f);
                    p4 = leechPathScript.p2up.transform.position.Shift(0.5f, 0.5f);
                }
                else
                {
                    p3 = leechPathScript.p1down.transform.position.Shift(0.5f, 0.5f);
                    p4 = leechPathScript.p2down.transform.position.Shift(0.5f, 0.5f);
                }
                var end = Origin.transform.position.Shift(0.3f, 0.3f);
                // The repeated end gives LeanTween's spline its last control point, so the curve
                // reaches the origin.
                Vector3[] path = { leechPathScript.StartPoint, leechPathScript.transform.position.Shift(0.3f, 0.3f), p3, p4, end, end };
                LeanTween.moveSpline(leechblood, path, EffectTime).setDelay(delay).setEaseInQuad().setOnStart(delegate
                {
                    trail.enabled = true;
                }).setOnComplete(delegate
                {
                        Destroy(leechblood.gameObject);
                    });
            }

            steal();
        }
    }

    private void steal()
    {
        // Only a player target loses coins. The amount is capped at the player's current Coin, so
        // with 10 coins and a count of 15, exactly 10 are removed.
        int count = Param / 100;
        if (Target.MainType == Assets.Script.Common.BlockType.Player)
        {
            if (count > GameManager.Instance.PlayerInfo.Coin)
            {
                count = GameManager.Instance.PlayerInfo.Coin;
            }
            GameManager.Instance.PlayerInfo.AddCombatCoin(-count, new AnimationConfig() { AnimationTime = 0.1f });
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
