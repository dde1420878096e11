/*
 * A heal-over-time buff. The tag passed to Init is the heal amount, applied on every round step to
 * the player through PlayerInfo.Heal or to an enemy through its own Heal. Each heal also spawns an
 * effect, destroyed after 2 seconds, and plays a sound. Merging another healing buff adds its
 * amount under a cap and restarts the count from the other buff's ActiveRound. Other targets never
 * trigger.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 治疗
/// </summary>
public class HealingBuffScript : Assets.Script.Buff.BuffBase
{
    /// <summary>
    /// 治疗量
    /// </summary>
    private int heal;

    [SerializeField]
    private GameObject showPrefab;

    [SerializeField]
    AudioClip healClip;
    AudioSource Audio;

    /// <summary>
    /// 治疗上限，玩家
    /// </summary>
    private float playermaxrate = 0.2f;

    /// <summary>
    /// 治疗上限，敌人
    /// </summary>
    private float enemymaxrate = 0.5f;

    /// <summary>
    /// Set in Init only for enemy targets; EnemyActive relies on it.
    /// </summary>
    private EnemyBaseBlock enemy;

    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        base.Init(tag, blocklist, target, round);
        Audio = GetComponent<AudioSource>();
        // The tag is the per-round amount, so tag 5 heals 5 each round.
        this.heal = tag;
        if (Target.MainType == BlockType.Enemy)
        {
            enemy = Target as EnemyBaseBlock;
        }
    }
    public override int GetTag()
    {
        return heal;
    }
    public override void LinkActive(BaseBlock ActiveSource)
    {
        // Heals the player by the same amount, passing 0.5f as the second argument where
        // PlayerActive passes 0.
        GameManager.Instance.PlayerInfo.Heal(heal, 0.5f);
    }

    protected override void EnemyActive()
    {
        enemy.Heal(heal);
        var show = Instantiate(showPrefab);
        show.transform.position = Target.transform.position;
        Destroy(show, 2f);
        AudioHelper.PlayOneShot(Audio, healClip);
    }
    protected override void EnemyBegin()
    {

    }

    protected override bool EnemyCheckActive()
    {
        return true;
    }
    protected override void OtherActive()
    {

    }
    protected override void OtherBegin()
    {

    }
    protected override bool OtherCheckActive()
    {
        return false;
    }

    protected override void PlayerActive()
    {
        GameManager.Instance.PlayerInfo.Heal(heal, 0f);
        var show = Instantiate(showPrefab);
        show.transform.position = Target.transform.position;
        Destroy(show, 2f);
        AudioHelper.PlayOneShot(Audio, healClip);
    }

    protected override void PlayerBegin()
    {

    }

    protected override bool PlayerCheckActive()
    {
        return true;
    }
    public override bool AddSame(Assets.Script.Buff.BuffBase same)
    {

        if (same is HealingBuffScript)
        {
            var buff = same as HealingBuffScript;
            if (this.Target.MainType == BlockType.Player)
            {

                // The player cap is floor(HpMax × 0.2). With HpMax 57, heals of 8 and 6 merge to
                // 14 and are cut to 11.
                this.heal += buff.GetTag();

                if (this.heal > Mathf.FloorToInt(GameManager.Instance.PlayerInfo.HpMax * this.playermaxrate))
                {
                    this.heal = Mathf.FloorToInt(GameManager.Instance.PlayerInfo.HpMax * this.playermaxrate);
                }
                this.CurrentRound = buff.ActiveRound;

            }
            else if (this.Target.MainType == BlockType.Enemy)
            {

                this.heal += buff.GetTag();
                if (this.heal > Mathf.FloorToInt(GameManager.Instance.PlayerInfo.HpMax * this.enemymaxrate))
                {
                    this.heal = Mathf.FloorToInt(GameManager.Instance.PlayerInfo.HpMax * this.enemymaxrate);
                }

                this.CurrentRound = buff.ActiveRound;
            }
        }


        // Returns false after merging; a buff of another type changes nothing.
        return false;
    }
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    protected override void PlayerOver()
    {

    }

    protected override void EnemyOver()
    {

    }

    protected override void OtherOver()
    {

    }

    public override string PlayerDesc()
    {
        // The cap rate is shown as a whole percent: 20 for players and 50 for enemies.
        return string.Format(Local.GetBuffText(BuffText.HealingBuffDesc), this.heal, Mathf.RoundToInt(this.playermaxrate * 100));
    }

    public override string EnemyDesc()
    {
        return string.Format(Local.GetBuffText(BuffText.HealingBuffDesc), this.heal, Mathf.RoundToInt(this.enemymaxrate * 100));
    }

    public override string OtherDesc()
    {
        return Local.GetBuffText(BuffText.HealingBuffDesc_0);
    }

}
