/*
 * In any run mode except Active, shows drops flying from the target back to the origin along a
 * LeechPathScript path, then heals the origin. Param packs three values. The heal happens at once,
 * not when the drops land. A player origin is healed through PlayerInfo, an enemy origin through
 * its HpCurrent.
 */
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Main;
using UnityEngine;

public class LeechBloodEffectScript : BaseSubEffect
{
    [SerializeField]
    private GameObject leechPathPrefab;

    [SerializeField]
    private GameObject bloodPrefab;

    public override void Run(RunMode runMode)
    {
        if (runMode == RunMode.Active)
        {
        }
        else
        {
            {
                // Param 10130 decodes to heal value 10, leech type 1 and 30 drops. Param 20215
                // decodes to a flat heal of 20 with 15 drops.
                int bloodParam = Param / 1000;
                int bloodPart = Param % 1000;
                int leechType = bloodPart / 100;
                int bloodCount = bloodPart % 100;

                transform.position = Target.transform.position;
                GameObject leechPath = Instantiate(leechPathPrefab);
                leechPath.transform.SetParent(transform);
                leechPath.transform.localPosition = Vector2.zero;
                leechPath.transform.localRotation = new Quaternion(0, 0, 0, 0);

                LeechPathScript leechPathScript = leechPath.GetComponent<LeechPathScript>();
                leechPathScript.Init(Param);
                // Turns the effect by the angle CalculationHelper.AngleSigned gives between
                // transform.right and the direction to Origin. leechPath is already a child, so it
                // turns too, and the path points read in the loop are already rotated.
                var t = Origin.transform.position - Target.transform.position;
                transform.Rotate(new Vector3(0, 0, 1), Assets.Script.Common.CalculationHelper.AngleSigned(transform.right, t, new Vector3(0, 0, 1)));
                for (int i = 0; i < bloodCount; i++)
                {
                    GameObject leechblood = Instantiate(bloodPrefab);
                    // A random size and start delay keep the drops from moving as one clump. Each
                    // trail starts at the drop's scale and narrows to zero.
                    float scale = Random.Range(0.1f, 0.3f);
                    float delay = Random.Range(0, 0.5f);
                    leechblood.transform.localScale = new Vector3(scale, scale);
                    SpriteRenderer sprite = leechblood.GetComponent<SpriteRenderer>();
                    sprite.Hide();
                    TrailRenderer trail = leechblood.GetComponent<TrailRenderer>();
                    trail.widthCurve = new AnimationCurve(new Keyframe(0, scale), new Keyframe(1, 0));
                    // The trail stays off until the tween starts, so a drop waiting out its delay
                    // draws no trail.
                    trail.enabled = false;
                    Vector2 p3; Vector2 p4;
                    // About half the drops go through the upper path points and half through the
                    // lower ones.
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
                    // LeanTween's spline treats the first and last entries as control points. That
                    // is why end appears twice: the visible curve then finishes at the shifted
                    // origin position.
                    Vector3[] path = { leechPathScript.StartPoint, leechPathScript.transform.position.Shift(0.3f, 0.3f), p3, p4, end, end };
                    LeanTween.moveSpline(leechblood, path, EffectTime).setDelay(delay).setEaseInQuad().setOnStart(delegate
                    {
                        trail.enabled = true;
                    }).setOnComplete(delegate
                    {
                            // Each drop destroys itself when its flight ends.
                            Destroy(leechblood.gameObject);
                        });
                }

                Heal(leechType, bloodParam);
            }
        }
    }

    /// <summary>
    /// Type 1 heals a percentage of max HP, type 2 a flat amount, and any other type heals nothing.
    /// Origins that are neither player nor enemy are ignored.
    /// </summary>
    private void Heal(int leechType, int bloodParam)
    {
        if (Origin.MainType == Assets.Script.Common.BlockType.Player)
        {
            switch (leechType)
            {
                case 1:
                    // With HpMax 250 and heal value 10, 25 HP is added; the int cast drops any
                    // fraction.
                    float num1 = GameManager.Instance.PlayerInfo.HpMax * (bloodParam / 100f);
                    GameManager.Instance.PlayerInfo.AddCombatHp((int)num1, new AnimationConfig());
                    break;

                case 2:
                    GameManager.Instance.PlayerInfo.AddCombatHp(bloodParam, new AnimationConfig());
                    break;

                default:
                    break;
            }
        }
        else if (Origin.MainType == Assets.Script.Common.BlockType.Enemy)
        {
            var enemy = Origin as EnemyBaseBlock;
            switch (leechType)
            {
                case 1:
                    float num1 = enemy.HpMax * (bloodParam / 100f);
                    // An enemy's HpCurrent is raised directly, with none of the animation config
                    // the player path passes.
                    enemy.HpCurrent += (int)num1;
                    break;

                case 2:
                    enemy.HpCurrent += bloodParam;
                    break;

                default:
                    break;
            }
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
