/*
 * Plays the player's flame attack, which burns the target and can spread to more enemies. Init
 * places the effect at the caster and turns it toward the target. Run reads its settings from the
 * digits of Param and starts cast only for a player caster. cast sizes the particles, waits
 * EffectTime plus PrepareTime, and fades the effect out over AfterTime. It wounds the target, then
 * wounds other enemies in the GetAoe area at random times within AfterTime. GetAoe's shape depends
 * on whether the target is next to the caster.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.WoundEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 火焰效果 瞬发 火烧命中区域
/// </summary>
public class FlameEffectScript : BaseEffect
{
    [SerializeField]
    private AudioClip castClip;

    /// <summary>
    /// Its x scale follows the fade value times 0.5 during the fade-out.
    /// </summary>
    [SerializeField]
    private GameObject effect;

    /// <summary>
    /// 头部特效
    /// </summary>
    [SerializeField]
    private ParticleSystem pointPS;

    /// <summary>
    /// 尾部蔓延特效
    /// </summary>
    [SerializeField]
    private ParticleSystem tailPS;

    [SerializeField]
    private ParticleSystem smokePS;

    //1连接时间2角度差3伤害4是否引爆5范围
    private int[] paramlist;

    /// <summary>
    /// 火焰蔓延夹角
    /// </summary>
    private int sideangle;

    /// <summary>
    /// 伤害
    /// </summary>
    private int damage;

    /// <summary>
    /// 是否引爆
    /// </summary>
    private bool exploBurn;

    /// <summary>
    /// 爆炸范围 至少为1
    /// </summary>
    private int range = 1;

    /// <summary>
    /// shootmin and shootmax are multiplied by range to set how long tail particles live.
    /// </summary>
    private float shootmin = 0.2f;

    private float shootmax = 0.25f;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        transform.position = Origin.transform.position;
        Vector3 dist = target.transform.position - Origin.transform.position;
        // The effect turns about z by the AngleSigned result for its right axis and the direction
        // to the target.
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, dist, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        // Each character of Param becomes one setting. "30211" gives EffectTime 3, sideangle 0,
        // damage 2, exploBurn true and range 1. At least five characters are read, and each must
        // be a digit for int.Parse.
        var character = Param.ToString().ToCharArray();
        int[] paramlist = new int[character.Length];
        for (int i = 0; i < character.Length; i++)
        {
            paramlist[i] = int.Parse(character[i].ToString());
        }

        EffectTime = paramlist[0];
        sideangle = paramlist[1] * 10;
        damage = paramlist[2];
        exploBurn = paramlist[3] == 1 ? true : false;
        range = paramlist[4];

        // For a caster that is not the player, the settings are read but nothing plays.
        if (Origin.MainType == BlockType.Player)
        {
            StartCoroutine(cast(AcceptEffect, resultType));
        }
    }

    private IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        var psmain = pointPS.main;
        var tailmain = tailPS.main;
        var tailshape = tailPS.shape;
        var emission = tailPS.emission;
        var smokeshape = smokePS.shape;

        // With range 3, tail particles live 0.6 to 0.75 s, so the flame reaches further.
        tailmain.startLifetime = new ParticleSystem.MinMaxCurve(shootmin * range, shootmax * range);

        // A sideangle of 0 uses a narrow cone: tail 2.1, smoke 5.6 and rate 24. Digit 2 gives 20
        // and 24 degrees and a rate of 240.
        tailshape.angle = sideangle == 0 ? 2.1f : sideangle;
        smokeshape.angle = sideangle == 0 ? 5.6f : sideangle + 4;
        emission.rateOverTime = sideangle == 0 ? 24 : (12 * sideangle);

        pointPS.Play();

        //play shootsound
        AudioHelper.PlayOneShot(Audio, castClip);

        var sidetime = EffectTime / 4f;

        // The hit comes only after both the effect and prepare times have passed.
        yield return new WaitForSeconds(EffectTime + PrepareTime);

        // Alpha falls from 1 to 0 over AfterTime while the effect narrows.
        LeanTween.value(gameObject, 1f, 0, AfterTime).setOnUpdate(val =>
        {
            psmain.startColor = new Color(1, 1, 1, val);
            tailmain.startColor = new Color(1, 1, 1, val);
            effect.transform.localScale = new Vector3(val * 0.5f, 1f);
        });
        AudioHelper.Stop(Audio, AfterTime);

        //hit
        var list = GetAoe();
        var targetenemy = Target as EnemyBaseBlock;
        var player = Origin as PlayerBaseBlock;

        // RunWound runs only when AcceptEffect is set and ExplosionBuff for BurnBuffScript returns
        // false on the target.
        if (AcceptEffect && !targetenemy.ExplosionBuff<BurnBuffScript>())
        {
            RunWound();
        }

        //wound奖励 对范围内的敌人添加伤害
        foreach (var block in list)
        {
            // Only enemy blocks other than the main target are hit here.
            if (block != null && block.MainType == BlockType.Enemy && block != Target)
            {
                var random = Random.Range(0f, AfterTime);

                // A tween from 0 to 1 with a random length up to AfterTime is used only as a delay
                // before the wound.
                LeanTween.value(gameObject, 0, 1, random).setOnComplete(() =>
                {
                    var burned = block as EnemyBaseBlock;

                    if (!burned.ExplosionBuff<BurnBuffScript>())
                    {
                        WoundResultType boomresult = WoundResultType.Normal;
                        var boomstatus = burned.GetWoundStatus(out boomresult);

                        // DirectWound and the wound effect run only when GetWoundStatus returns
                        // true for that enemy.
                        if (boomstatus)
                        {
                            burned.DirectWound(player, boomstatus, boomresult, damage);

                            //如果有受伤特效则显示
                            if (WoundPrefab != null)
                            {
                                // The WoundEffect field is overwritten for each burned enemy.
                                WoundEffect = Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
                                WoundEffect.Init(Origin, burned);
                                WoundEffect.Effect();
                                WoundEffect.DestorySelf();
                            }
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// 获取范围
    /// </summary>
    /// <returns></returns>
    private List<BaseBlock> GetAoe()
    {
        var list = new List<BaseBlock>();
        //1格伤害则不执行
        if (range == 1)
        {
            // A range of 1 means the flame hits the target alone.
            return list;
        }

        // The offset is origin minus target, so subtracting it from the target steps further away
        // from the caster.
        var distx = Origin.BattlePos.x - Target.BattlePos.x;
        var disty = Origin.BattlePos.y - Target.BattlePos.y;

        //如果目标是九宫格内
        if (Mathf.Abs(distx) + Mathf.Abs(disty) < 2)
        {
            // In the adjacent case, the centre is the cell one step past the target, and the
            // spread grows to range - 1. With the caster at (2, 2), the target at (2, 3) and range
            // 3, the row y = 4 is taken for x 0..4.
            for (int i = 1; i <= range - 1; i++)
            {
                // xcenter and ycenter do not depend on i, so each pass revisits the same centre block
                // and only widens the sideways spread; blocks already listed are skipped.
                float xcenter = Target.BattlePos.x - distx;
                float ycenter = Target.BattlePos.y - disty;

                // If the cell past the target is off the grid, the list stays empty.
                if (xcenter < 0 || ycenter < 0 || xcenter >= Global.BattleXNum || ycenter >= Global.BattleYNum)
                {
                    break;
                }

                var centerblock = Blocks.Find(t => t.BattlePos == new Vector2(xcenter, ycenter));

                if (centerblock != null && !list.Contains(centerblock))
                {
                    list.Add(centerblock);
                }

                // A vertical shot spreads along x, and a horizontal shot spreads along y; a caster
                // on the target's own cell counts as vertical.
                if (distx == 0)
                {
                    var search = Blocks.FindAll(t => Mathf.Abs(t.BattlePos.x - xcenter) <= i && t.BattlePos.y == ycenter);
                    list.AddRange(search.FindAll(t => !list.Contains(t)));
                }
                else if (disty == 0)
                {
                    var search = Blocks.FindAll(t => Mathf.Abs(t.BattlePos.y - ycenter) <= i && t.BattlePos.x == xcenter);
                    list.AddRange(search.FindAll(t => !list.Contains(t)));
                }
            }
        }
        else //不是九宫格
        {
            // In the far case, the code steps along the caster-to-target offset and keeps the last
            // centre inside the grid. desrange holds the number of steps taken.
            Vector2 despos = Target.BattlePos;
            int desrange = 1;

            for (int i = 1; i <= range - 1; i++)
            {
                float xcenter = Target.BattlePos.x - distx * i;
                float ycenter = Target.BattlePos.y - disty * i;
                if (xcenter < 0 || ycenter < 0 || xcenter >= Global.BattleXNum || ycenter >= Global.BattleYNum)
                {
                    break;
                }

                despos = new Vector2(xcenter, ycenter);
                desrange = i;
            }

            // The area is the overlap of two squares of half-width desrange, one around despos and
            // one around the target. With the caster at (0, 0), the target at (2, 1), range 3 and
            // (6, 3) on the grid, x = 4 and y 1..3 are chosen. If even the first step leaves the
            // grid, the area is the 3x3 block around the target.
            var search = Blocks.FindAll(t =>
           Mathf.Abs(t.BattlePos.x - despos.x) <= desrange
           && Mathf.Abs(t.BattlePos.y - despos.y) <= desrange
           && Mathf.Abs(t.BattlePos.x - Target.BattlePos.x) <= desrange
           && Mathf.Abs(t.BattlePos.y - Target.BattlePos.y) <= desrange
            );

            list = search;
        }
        return list;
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
