/*
 * Fires a fireball from the caster's BackComponent to Target. SetNova sets the burn area, the buff
 * rounds, the damage and whether to charge first, and it is meant to run before Run. Cast
 * optionally shows Charge for PrepareTime, moves FireBall to the target over EffectTime and shows
 * Nova there. If AcceptEffect is true, it then applies the main wound and burn buffs to nature
 * blocks around the target.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using UnityEngine;

/// <summary>
/// 火护盾
/// </summary>
public class FireNovaEffectManager : BaseEffect
{

    /// <summary>
    /// Charge, FireBall and Nova are children shown in turn by Cast; Charge and FireBall are
    /// destroyed on timers.
    /// </summary>
    public GameObject Charge;

    public GameObject FireBall;

    public GameObject Nova;

    /// <summary>
    /// 蓄力音效
    /// </summary>
    [SerializeField]
    private AudioClip chargeClip;

    /// <summary>
    /// 发射音效
    /// </summary>
    [SerializeField]
    private AudioClip shootClip;

    /// <summary>
    /// 爆炸音效
    /// </summary>
    [SerializeField]
    private AudioClip novaClip;

    /// <summary>
    /// A template; aoe makes one copy for each affected block.
    /// </summary>
    [SerializeField]
    private BuffBase burnbuffprefab;

    /// <summary>
    /// With 0, aoe adds no burn buffs.
    /// </summary>
    private int Range = 0;

    private int BuffRound;

    private int Damage;

    //是否需要施放
    private bool NeedCast = true;

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(Cast(AcceptEffect, resultType));
    }

    /// <summary>
    /// With needCast false, PrepareTime is zeroed and Cast skips the charge stage.
    /// </summary>
    public void SetNova(int range, int buffRound, int damage, bool needCast = true)
    {
        Range = range;
        BuffRound = buffRound;
        Damage = damage;
        NeedCast = needCast;

        if (!needCast)
        {
            PrepareTime = 0f;
        }
    }

    IEnumerator Cast(bool AcceptEffect, WoundResultType resultType)
    {
        if (NeedCast)
        {
            //播放充能音效
            AudioHelper.PlayOneShot(Audio, chargeClip);

            Charge.transform.position = Origin.BackComponent.transform.position;
            Charge.SetActive(true);
            // Charge outlives the charge stage by 10% of EffectTime, so it overlaps the start of
            // the fireball's flight.
            Destroy(Charge, PrepareTime + EffectTime / 10);

            yield return new WaitForSeconds(PrepareTime);
        }

        //播放发射音效
        AudioHelper.PlayOneShot(Audio, shootClip);

        FireBall.transform.position = Origin.BackComponent.transform.position;
        FireBall.SetActive(true);
        // The fireball accelerates toward the target and is destroyed when its flight time ends.
        LeanTween.move(FireBall, Target.transform.position, EffectTime).setEaseInCirc();
        Destroy(FireBall, EffectTime);

        yield return new WaitForSeconds(EffectTime);

        //播放爆炸音效
        AudioHelper.PlayOneShot(Audio, novaClip);

        Nova.transform.position = Target.transform.position;
        // Nova is shown whether or not AcceptEffect is set; only the damage and burn buffs depend
        // on it.
        Nova.SetActive(true);
        //fire end
        if (AcceptEffect)
        {
            RunWound();
            aoe();
        }
        // When NeedCast is false, this is the only place Charge is destroyed.
        Destroy(Charge, 2f);
    }

    /// <summary>
    /// 范围显示
    /// </summary>
    private void aoe()
    {
        if (Range > 0)
        {
            // Each nature block found around the target gets its own burn buff set with Damage and
            // BuffRound.
            var list = Blocks.SearchNearbyNature(Target.BattlePosX, Target.BattlePosY, false, Range);
            foreach (var item in list)
            {
                var inst = Instantiate(burnbuffprefab);
                inst.Init(Damage, Blocks, item, BuffRound);
                item.AddBuff(inst);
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
