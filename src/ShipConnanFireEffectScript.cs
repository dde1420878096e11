/*
 * Rains missiles on a set of aim markers. SetFireTargets supplies the markers, the blast radius
 * and the damage, and must come before Run, which starts one cast per marker. Each cast waits a
 * random delay, then flies a missile from (20, 20) to its marker over PrepareTime. On arrival it
 * shows an explosion sized by Range, shakes the camera for 0.5 s, breaks nature blocks around the
 * marker, wounds the Target if it is a player near that marker, and removes the marker.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 舰娘炮击攻击
/// </summary>
public class ShipConnanFireEffectScript : BaseEffect
{
    /// <summary>
    /// 导弹
    /// </summary>
    [SerializeField]
    private ParticleSystem missilePs;

    /// <summary>
    /// 爆炸效果
    /// </summary>
    [SerializeField]
    private ParticleSystem expoPs;

    /// <summary>
    /// 大面积爆炸
    /// </summary>
    [SerializeField]
    private ParticleSystem bigExpoPs;

    /// <summary>
    /// Played on each missile's own object and stopped when that missile lands.
    /// </summary>
    [SerializeField]
    private AudioClip conanflyClip;

    /// <summary>
    /// Played on each explosion's object, so overlapping blasts each make their own sound.
    /// </summary>
    [SerializeField]
    private AudioClip expoClip;

    /// <summary>
    /// 火炮目标列表
    /// </summary>
    private ConnanAimEffectScript[] fireTargets;

    /// <summary>
    /// 伤害范围
    /// </summary>
    private int Range;

    /// <summary>
    /// 伤害
    /// </summary>
    private int Damage;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
    }

    public void SetFireTargets(ConnanAimEffectScript[] list, int range, int damage)
    {
        fireTargets = list;
        Range = range;
        Damage = damage;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        // Each marker gets its own coroutine, so missiles fly at the same time.
        foreach (var item in fireTargets)
        {
            StartCoroutine(cast(item));
        }
    }

    private IEnumerator cast(ConnanAimEffectScript target)
    {
        // A random delay of up to 0.3 s staggers the launches.
        yield return new WaitForSeconds(Random.Range(0f, 0.3f));

        var shoot = Instantiate(missilePs);
        //待发射
        shoot.transform.position = new Vector3(20, 20);
        shoot.Play();
        //播放飞行音效
        GameObjectAudioHelper.PlayClipOneShot(shoot.gameObject, conanflyClip);

        // The missile flies to the marker's stored world position, not to a block.
        LeanTween.move(shoot.gameObject, target.TargetBattlePos.Position, PrepareTime).setOnComplete(() =>
        {
            //停止飞行音效
            GameObjectAudioHelper.StopClipShot(shoot.gameObject);

            ParticleSystem expo;
            // A Range of 2 or more uses the large explosion.
            if (Range >= 2)
            {
                expo = Instantiate(bigExpoPs);
            }
            else
            {
                expo = Instantiate(expoPs);
            }

            expo.transform.position = target.TargetBattlePos.Position;
            var shake = EZCameraShake.CameraShaker.Instance.StartShake(1f, 14f, 0.1f, new Vector3(1, 1, 1), Vector3.one);
            StartCoroutine(stopShake(shake));
            expo.Play();
            setDamage(target.TargetBattlePos);
            shoot.Stop();

            //播放爆炸声音
            GameObjectAudioHelper.PlayClipOneShot(expo.gameObject, expoClip);

            Destroy(shoot.gameObject, 0.5f);
            Destroy(expo.gameObject, 1.5f);

            // Each impact schedules this effect object's removal one second later; the earliest
            // one to fire removes it.
            Destroy(gameObject, 1.0f);

            // The marker is removed once its missile has landed.
            target.DestorySelf();
        });
    }

    /// <summary>
    /// 停止屏幕震动
    /// </summary>
    /// <param name="shake"></param>
    /// <returns></returns>
    private IEnumerator stopShake(EZCameraShake.CameraShakeInstance shake)
    {
        // The shake runs for 0.5 s, then fades out over 0.1 s.
        yield return new WaitForSeconds(0.5f);
        if (shake != null)
        {
            shake.StartFadeOut(0.1f);
            shake = null;
        }
    }

    private void setDamage(BattlePosModel pos)
    {
        var range = Blocks.SearchNearbyNature(pos.BattlePos.x, pos.BattlePos.y, false, Range);
        foreach (var item in range)
        {
            // LockFrom is set to the caster's BlockKey before each block is hidden.
            item.LockFrom = Origin.BlockKey;
            item.Hide(Random.Range(0f, 0.2f), true, true, 0.25f, 1f);
        }

        // Damage is tested against Target, not the blocks found, so each missile whose marker
        // IsNearbyWithCenter reports as near Target deals Damage again.
        if (Target.BattlePos.IsNearbyWithCenter(pos.BattlePos, Range))
        {
            if (Target.MainType == BlockType.Player)
            {
                // Status true and a Normal result are passed directly, without calling
                // GetWoundStatus.
                GameManager.Instance.PlayerInfo.DirectWound(Origin as EnemyBaseBlock, Target, true, WoundResultType.Normal, Damage);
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
