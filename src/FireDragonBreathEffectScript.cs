/*
 * Plays a fire dragon's breath attack that sweeps across the battle grid. Init sets the caster's z
 * scale, attaches the effect to the caster's ShowObjectSprite and stores the caster's position.
 * SetRange, called before Run, picks a band of rows through Range (2, 4 or 6) and the peak damage.
 * cast flies the caster along a spline for PrepareTime and raises OnShow. It then sizes the flame
 * and smoke to Range, sweeps the caster across over EffectTime and brings it back over AfterTime.
 * Alongside that sweep, setBreak moves through the columns, hiding nature blocks in the band and
 * damaging the player by row through setDamage.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 火龙吐息
/// </summary>
public class FireDragonBreathEffectScript : BaseEffect
{
    /// <summary>
    /// 主效果
    /// </summary>
    [SerializeField]
    private ParticleSystem mainPs;

    /// <summary>
    /// 射击火焰特效
    /// </summary>
    [SerializeField]
    private ParticleSystem flamePS;

    /// <summary>
    /// Gets the same cone angle and emission rate as flamePS in range().
    /// </summary>
    [SerializeField]
    private ParticleSystem smokePS;

    /// <summary>
    /// 飞龙音效
    /// </summary>
    [SerializeField]
    private AudioClip flyClip;

    /// <summary>
    /// 喷火音效
    /// </summary>
    [SerializeField]
    private AudioClip fireClip;

    /// <summary>
    /// 初始位置
    /// </summary>
    private Vector2 originPos;

    /// <summary>
    /// 喷火范围
    /// </summary>
    private int Range = 2;

    /// <summary>
    /// 喷火伤害
    /// </summary>
    private int DamageMax;

    /// <summary>
    /// 显示火龙事件
    /// </summary>
    public event ShowDelegate OnShow;

    /// <summary>
    /// Handlers receive the effect instance that raised OnShow.
    /// </summary>
    public delegate void ShowDelegate(FireDragonBreathEffectScript sender);

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        // Only z is forced to 1; the x and y scale of the caster stay as they were.
        Origin.transform.localScale = new Vector3(Origin.transform.localScale.x, Origin.transform.localScale.y, 1);
        // Parenting to ShowObjectSprite keeps the effect with the caster while it flies.
        transform.SetParent(Origin.ShowObjectSprite.transform);
        transform.localPosition = Vector3.zero;
        // Stored as a Vector2, so the return tween sends the caster back with z at 0.
        originPos = Origin.transform.position;
    }

    /// <summary>
    /// 设置范围类型
    /// </summary>
    /// <param name="range"></param>
    /// <param name="damageMax"></param>
    public void SetRange(int range, int damageMax)
    {
        // Range is expected to be 2, 4 or 6. Any other value falls back to the narrowest band in
        // setBreak and range(), and setDamage then deals nothing.
        Range = range;
        DamageMax = damageMax;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast());
    }

    /// <summary>
    /// 龙启动
    /// </summary>
    private IEnumerator cast()
    {
        // The path has five points and runs through the caster's position, (-10, 8) and (-15, 0);
        // the zero vectors at both ends only shape the curve in LeanTween's spline.
        Vector3[] path = new Vector3[5] {
            Vector3.zero,
            Origin.transform.position,
            new Vector3(-10f, 8f),
            new Vector3(-15f, 0f),
            Vector3.zero };

        //播放飞龙音效
        GameObjectAudioHelper.PlayClipOneShot(this, flyClip);

        // The spline tween takes PrepareTime, and the wait below matches it, so the fire starts
        // when the flight ends.
        LeanTween.moveSpline(Origin.gameObject, path, PrepareTime).setEaseInCubic();

        //显示火龙
        showEffect();

        yield return new WaitForSeconds(PrepareTime);

        //停止飞龙音效
        GameObjectAudioHelper.StopClipShot(this);

        // The particle shapes must be set before mainPs plays so the first burst already has the
        // right width.
        range();
        mainPs.Play();

        //fly end
        //播放喷火音效
        GameObjectAudioHelper.PlayClipOneShot(this, fireClip);

        // The caster sweeps to (10, 0) over EffectTime, then returns to originPos over AfterTime.
        // setBreak starts right after this call and runs in parallel with the sweep.
        LeanTween.move(Origin.gameObject, new Vector3(10f, 0f), EffectTime).setOnComplete(() =>
        {
            mainPs.Stop();
            //停止喷火音效
            GameObjectAudioHelper.StopClipShot(this);

            LeanTween.move(Origin.gameObject, originPos, AfterTime).setEaseOutCirc();
        });

        //set break
        StartCoroutine(setBreak());
    }

    /// <summary>
    /// 设置破坏
    /// </summary>
    /// <returns></returns>
    private IEnumerator setBreak()
    {
        // Nothing breaks during the first 25% of EffectTime.
        yield return new WaitForSeconds(EffectTime * 0.25f);
        var ymin = 3;
        var ymax = 4;

        // Row bands by Range: 2 covers rows 3..4, 4 covers rows 2..5, and 6 covers rows 1..6.
        if (Range == 4)
        {
            ymin = 2;
            ymax = 5;
        }
        else if (Range == 6)
        {
            ymin = 1;
            ymax = 6;
        }

        // Columns are swept from x = 0 upward, one every 8% of EffectTime; with EffectTime 1 s,
        // the columns are 0.08 s apart.
        for (int i = 0; i < Global.BattleXNum; i++)
        {
            var list = Blocks.FindAll(t => t.BattlePosX == i && t.BattlePosY >= ymin && t.BattlePosY <= ymax);
            foreach (var item in list)
            {
                if (item.IsNature())
                {
                    // Nature blocks in the band are hidden after a random delay of up to 0.1 s.
                    item.Hide(Random.Range(0f, 0.1f), true, true, 0.25f, 0);
                }

                // Damage is dealt only when a Player block is found in a column's band, and it is
                // dealt once for each such column.
                if (item.MainType == BlockType.Player)
                {
                    //设置伤害
                    setDamage();
                }
            }
            yield return new WaitForSeconds(EffectTime * 0.08f);
        }
    }

    private void setDamage()
    {
        // setDamage reads the player's row again rather than the block that triggered it, and
        // applies a falloff away from rows 3 and 4.
        var player = Origin.Battle_Manager.Player;
        int damage = 0;

        if (Range == 2)
        {
            if (player.BattlePosY == 3 || player.BattlePosY == 4)
            {
                damage = DamageMax;
            }
        }
        else if (Range == 4)
        {
            if (player.BattlePosY == 3 || player.BattlePosY == 4)
            {
                damage = DamageMax;
            }
            else if (player.BattlePosY == 2 || player.BattlePosY == 5)
            {
                // DamageMax 30 gives 15 on rows 2 and 5; under Range 6, rows 1 and 6 get (int)7.5
                // = 7.
                damage = (int)(DamageMax * 0.5f);
            }
        }
        else if (Range == 6)
        {
            if (player.BattlePosY == 3 || player.BattlePosY == 4)
            {
                damage = DamageMax;
            }
            else if (player.BattlePosY == 2 || player.BattlePosY == 5)
            {
                damage = (int)(DamageMax * 0.5f);
            }
            else if (player.BattlePosY == 1 || player.BattlePosY == 6)
            {
                damage = (int)(DamageMax * 0.25f);
            }
        }

        // When the row is outside the band, the wound call is skipped.
        if (damage > 0)
        {
            WoundResultType resultType = WoundResultType.Normal;
            var status = GameManager.Instance.PlayerInfo.GetWoundStatus(out resultType);
            GameManager.Instance.PlayerInfo.DirectWound(Origin as EnemyBaseBlock, Origin.Battle_Manager.Player, status, resultType, damage);
        }
    }

    /// <summary>
    /// 显示效果
    /// </summary>
    private void showEffect()
    {
        // The check avoids raising the event when nothing has subscribed to it.
        if (OnShow != null)
        {
            OnShow(this);
        }
    }

    /// <summary>
    /// 显示修改
    /// </summary>
    private void range()
    {
        // Cone angle and emission per Range: 2 gives 20 degrees and 100, 4 gives 40 and 150, 6
        // gives 60 and 200.
        int minangle = 20;
        int rate = 100;

        if (Range == 4)
        {
            minangle = 40;
            rate = 150;
        }

        if (Range == 6)
        {
            minangle = 60;
            rate = 200;
        }

        // The shape and emission modules are structs that write through to their particle systems,
        // so setting their fields changes the effect.
        var shape = flamePS.shape;
        var emission = flamePS.emission;
        shape.angle = minangle;
        emission.rateOverTime = rate;

        var smokeShape = smokePS.shape;
        var smokeEmission = smokePS.emission;
        smokeShape.angle = minangle;
        smokeEmission.rateOverTime = rate;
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
