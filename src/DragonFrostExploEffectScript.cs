/*
 * Runs a dragon frost attack in stages that hand control along through tween callbacks and
 * coroutines. Init records where the caster starts. Run lifts the caster, shows the charge object
 * and plays the charge sound. fire then waits out the charge and sends one beam at each
 * DragonStoneManager block in Blocks, shakes the camera for EffectTime, and tweens the caster
 * home. Each beam in fireSingle picks the nature blocks and the player around its stone and passes
 * them to Aoe, which hides those blocks and splits TotalDamage into aoeTimes hits on the player.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 最后BOSS之前龙冰技能
/// </summary>
public class DragonFrostExploEffectScript : BaseEffect
{
    /// <summary>
    /// 龙蓄力点
    /// </summary>
    [SerializeField]
    private GameObject Charge;

    /// <summary>
    /// 攻击原点
    /// </summary>
    [SerializeField]
    private GameObject StartPointPrefab;

    /// <summary>
    /// 导弹命中点
    /// </summary>
    [SerializeField]
    private GameObject ImpactPointPrefab;

    /// <summary>
    /// 血丝
    /// </summary>
    [SerializeField]
    private LineRenderer LinePrefab;

    /// <summary>
    /// 蓄力音效
    /// </summary>
    [SerializeField]
    private AudioClip chargeClip;

    /// <summary>
    /// 引爆效果
    /// </summary>
    [SerializeField]
    private ParticleSystem aoePS;

    /// <summary>
    /// 总伤害
    /// </summary>
    public int TotalDamage { get; set; }

    /// <summary>
    /// Half-width in grid cells of the square blast around each stone, tested on BattlePosX and
    /// BattlePosY separately; 1 covers a 3x3 block of cells.
    /// </summary>
    public int AoeRange { get; set; }

    /// <summary>
    /// Number of damage ticks per stone; Aoe divides both TotalDamage and 80% of EffectTime by it,
    /// so it is expected to be above zero.
    /// </summary>
    public int aoeTimes { get; set; }

    public delegate void FirstShowDelegate();

    /// <summary>
    /// Raised once with no arguments at the start of fire, before the charge wait.
    /// </summary>
    public event FirstShowDelegate OnFirstShow;

    /// <summary>
    /// The caster's position at Init; fire tweens it back here after the attack.
    /// </summary>
    private Vector3 oldoriginpos;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        transform.position = Origin.transform.position;
        oldoriginpos = Origin.transform.position;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        (Origin as EnemyBaseBlock).SetLayer("EventMask");
        // The caster moves to the "EventMask" layer for the whole attack and only returns to
        // "Block" when the return tween in fire completes. The lift takes 10% of PrepareTime and
        // the wait in fire takes the other 90%, so the two add up to PrepareTime.
        LeanTween.move(Origin.gameObject, new Vector3(0, 8), PrepareTime * 0.1f)
            .setEaseInOutCubic()
            .setOnComplete(() =>
            {
                // Charge is placed only after the lift ends, so it appears where the caster hovers
                // at (0, 8).
                Charge.transform.position = Origin.transform.position;
                Charge.SetActive(true);

                //播放蓄力音效
                GameObjectAudioHelper.PlayClipOneShot(this, chargeClip);

                // Started from the tween callback, so charging and OnFirstShow wait for the lift
                // to finish.
                StartCoroutine(fire());
            });
    }

    private IEnumerator fire()
    {
        // The check avoids invoking the event when nothing has subscribed to it.
        if (OnFirstShow != null)
        {
            OnFirstShow();
        }
        //开始蓄力
        yield return new WaitForSeconds(PrepareTime * 0.9f);

        Charge.SetActive(false);

        // If there are no DragonStoneManager blocks, no beams fire, but the shake and the return
        // tween still run.
        var targetlist = Blocks.FindAll(t => t is DragonStoneManager);

        foreach (var item in targetlist)
        {
            // Each beam runs in its own coroutine, so all stones are hit at once and fire does not
            // wait for them.
            StartCoroutine(fireSingle(item));
        }

        var shake = EZCameraShake.CameraShaker.Instance.StartShake(1f, 14f, 0.1f, new Vector3(1, 1, 1), Vector3.one);

        yield return new WaitForSeconds(EffectTime);

        shake.StartFadeOut(0.1f);
        shake = null;

        //|收回
        LeanTween.move(Origin.gameObject, oldoriginpos, AfterTime)
            .setEaseInOutCubic()
            .setOnComplete(() =>
            {
                (Origin as EnemyBaseBlock).SetLayer("Block");
            });
    }

    private IEnumerator fireSingle(BaseBlock target)
    {
        //生成攻击点
        var start = Instantiate(StartPointPrefab);
        start.transform.position = Origin.transform.position;
        // The start marker is turned to face from the caster toward this stone.
        TransformHelper.Aim(start.transform, Origin.transform.position, target.transform.position);
        start.SetActive(true);
        //生成爆炸点
        var impact = Instantiate(ImpactPointPrefab);
        impact.SetActive(true);
        //生成血丝
        var line = Instantiate(LinePrefab);
        line.positionCount = 2;
        line.SetPosition(0, Origin.transform.position);
        // Both ends start at the caster, so the line grows out from zero length as the impact
        // point moves.
        line.SetPosition(1, Origin.transform.position);

        // The impact point and the line's far end reach the stone in the first 10% of EffectTime.
        // The texture offset is changed on sharedMaterial, so every renderer using that material
        // scrolls together, including the lines of other beams.
        LeanTween.value(impact, Origin.transform.position, target.transform.position, EffectTime * 0.1f).setOnUpdate((Vector3 pos) =>
        {
            impact.transform.position = pos;
            line.SetPosition(1, pos);
            line.sharedMaterial.mainTextureOffset -= new Vector2(Time.deltaTime * 6, 0);
        });

        //获取目标范围内的所有区块
        List<BaseBlock> nearbylist = new List<BaseBlock>();
        var hasPlayerNearby = false;
        // Square test around the stone, taken once when the beam fires. With the stone at (3, 4)
        // and AoeRange 1, nature blocks with x 2..4 and y 3..5 are chosen.
        nearbylist = Blocks.FindAll(t => Mathf.Abs(t.BattlePosX - target.BattlePosX) <= AoeRange
        && Mathf.Abs(t.BattlePosY - target.BattlePosY) <= AoeRange && t.IsNature());

        // The player's position is checked only here, so moving after the beam fires does not
        // change whether Aoe deals damage.
        if (Mathf.Abs(Battle_Manager.Player.BattlePosX - target.BattlePosX) <= AoeRange
            && Mathf.Abs(Battle_Manager.Player.BattlePosY - target.BattlePosY) <= AoeRange)
        {
            hasPlayerNearby = true;
        }

        StartCoroutine(Aoe(target, nearbylist, hasPlayerNearby));

        // The line stays at full width for 90% of EffectTime, then shrinks from width 2.5 to 0.1
        // over the last 10%.
        yield return new WaitForSeconds(EffectTime * 0.9f);

        //回收
        LeanTween.value(gameObject, 2.5f, 0.1f, EffectTime * 0.1f).setOnUpdate(val =>
        {
            line.endWidth = val;
            line.startWidth = val;
        }).setOnComplete(() =>
        {
            Destroy(line.gameObject);
            // The stone itself is hidden only after its line has shrunk away.
            target.Hide(0, true, true);
        });

        // The start and impact markers are removed right away while the line is still shrinking.
        Destroy(start.gameObject);
        Destroy(impact.gameObject);
    }

    /// <summary>
    /// 爆破
    /// </summary>
    /// <param name="target"></param>
    /// <param name="nearbylist"></param>
    /// <param name="hasPlayerNearby"></param>
    /// <returns></returns>
    private IEnumerator Aoe(BaseBlock target, List<BaseBlock> nearbylist, bool hasPlayerNearby)
    {
        foreach (var item in nearbylist)
        {
            // Each nearby block hides after its own random delay between 10% and 80% of
            // EffectTime, so they break up in a scatter.
            var random = Random.Range(EffectTime * 0.1f, EffectTime * 0.8f);
            item.Hide(random, true, true);
        }

        // The cast to int drops the remainder: TotalDamage 100 with aoeTimes 3 gives 33 per hit,
        // 99 in all. With EffectTime 2 and aoeTimes 4, split is 0.4 s, so every tick lands within
        // the first 1.6 s.
        var damageper = (int)(TotalDamage * 1f / aoeTimes);
        var split = EffectTime * 0.8f / aoeTimes;

        var aoe = Instantiate(aoePS);
        aoe.transform.transform.position = target.transform.position;

        for (int i = 0; i < aoeTimes; i++)
        {
            // The same particle instance is replayed on each tick, and the damage follows after
            // that tick's wait.
            aoe.Play();
            yield return new WaitForSeconds(split);

            //判断玩家是否在范围内，在则进行伤害
            if (hasPlayerNearby)
            {
                WoundResultType resultType = WoundResultType.Normal;
                // The status and result type from GetWoundStatus are passed unchanged to
                // DirectWound, together with one share of the damage.
                var status = GameManager.Instance.PlayerInfo.GetWoundStatus(out resultType);
                GameManager.Instance.PlayerInfo.DirectWound(Origin as EnemyBaseBlock, Origin.Battle_Manager.Player, status, resultType, damageper);
            }
        }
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
