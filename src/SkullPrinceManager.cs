/*
 * Boss enemy with a portal entrance, a rage phase that runs once, and five attacks. Show hides the
 * model, starts a coroutine that plays the portal before the base show, and returns how long the
 * caller should wait. Each Action first checks whether HP has dropped to half of HpOrigin; the
 * first time it has, it plays the rage sequence, which raises ActionPoint to 3 and lowers
 * AttackRange to 2. CheckAttackRange stores an attack in attackType, and CalcEnemyAttack turns it
 * into one action. The cross attack hooks OnFirstShow to show its name as shock text.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 骷髅王
/// boss
/// </summary>
public class SkullPrinceManager : EnemyBaseBlock
{

    /// <summary>
    /// Set once by the rage sequence in Action. It switches CheckAttackRange to the rage attack
    /// set.
    /// </summary>
    bool angry = false;
    [SerializeField]
    GameObject BigSlashPrefab;           //大斩击
    [SerializeField]
    GameObject FireBallPrefab;          //火焰抛射
    [SerializeField]
    GameObject BigFireSlashPrefab;     //火焰段斩
    [SerializeField]
    GameObject FireNovaPrefab;         //火焰新星
    [SerializeField]
    GameObject CrossElminatePrefab;    //万象灭绝斩
    [SerializeField]
    BuffBase burnbuff;
    [SerializeField]
    GameObject EmojiAngry;
    [SerializeField]
    GameObject CastingAngry;
    [SerializeField]
    GameObject BuffAngry;
    [SerializeField]
    GameObject ShowPortalPrefab;
    /// <summary>
    /// Shader property id that is set to 1 when rage starts.
    /// </summary>
    protected int AngryShader = Shader.PropertyToID("_FadeToAlpha_Fade_1");
    [SerializeField]
    AudioClip showClip;
    [SerializeField]
    AudioClip angryClip;
    [SerializeField]
    AudioClip angrycastClip;
    [SerializeField]
    AudioClip powerupClip;
    bool usedCrossEffect;
    /// <summary>
    /// 0 is the slash, 1 the fireball, 2 the fire slash, 3 the cross and 4 the fire nova.
    /// CheckAttackRange sets it and CalcEnemyAttack reads it.
    /// </summary>
    int attackType;
    protected override void OnInit()
    {
        // Matches the 1.45-second entrance that Show returns outside round 3.
        showTime = 1.45f;
        DamageOrigin = Random.Range(10, 12);
        HpOrigin = Random.Range(100, 120);
        ShieldOrigin = Random.Range(40, 50);
        ActionPoint = 2;
        AttackRange = 3;
        RewardRate = 0;
        // The rage visuals stay hidden until Action turns them on.
        EmojiAngry.SetActive(false);
        CastingAngry.SetActive(false);
        BuffAngry.SetActive(false);
        // The material is cached here for the rage shader change. Kill fetches it again.
        ShowObjectMaterial = ShowObject.GetComponent<Renderer>().material;
        base.OnInit();
    }

    public override float Show(float delay)
    {
        // Scaled to zero at once, so the boss stays invisible until the portal sequence calls
        // base.Show.
        LeanTween.scale(gameObject,new Vector2(0,0),0f);
        StartCoroutine(showboss(delay));
        // The return value is the wait before play goes on. On ActiveRound 3 it is 3 seconds plus
        // delay; otherwise it is 1.45 plus delay, so a delay of 0.5 gives 1.95.
        if(ActiveRound == 3)
        {
            return 3f + delay;
        }
        return  1.45f + delay;
    }

    IEnumerator showboss(float delay)
    {
        // Waits an extra 0.05 seconds after the caller's delay before the portal appears.
        yield return new WaitForSeconds(delay+0.05f);
        AudioHelper.PlayOneShot(Audio, showClip, 1f);
        var showportal = Instantiate(ShowPortalPrefab);
        showportal.transform.position = this.transform.position;
        LeanTween.scale(showportal, Vector3.one, 0f);
        LeanTween.scale(showportal, new Vector3(1f,1f,1f), 0.1f);
        // After 1.2 seconds the portal shrinks to a tenth of its size over 0.1 seconds. When the
        // shrink starts, the show sound stops and base.Show reveals the boss. When it ends, the
        // portal is destroyed.
        LeanTween.scale(showportal, new Vector3(0.1f, 0.1f, 0.1f), 0.1f).setOnStart(() =>
        { AudioHelper.Stop(Audio); base.Show(delay); }).setDelay(1.2f).setOnComplete(()=> {
            Destroy(showportal.gameObject);
        });
    }

    public override float Kill()
    {
        // Freezes every action, hides the status display and stops each buff before the dissolve
        // begins.
        Freeze(EnemyActionAuth.AllStop);
        blockStatus.transform.localScale = Vector3.zero;
        foreach(var item in BuffList)
        {
            item.Stop();
        }
        AudioHelper.PlayOneShot(Audio, Deadclip, 1f);
        ShowObjectMaterial = ShowObject.GetComponent<Renderer>().material;
        // The dissolve moves SpriteDestroyValue from 0 to 1 over 0.5 seconds, which matches the
        // returned 0.5. The object is destroyed 5 seconds after the dissolve ends.
        LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnUpdate((float val) => {
            ShowObjectMaterial.SetFloat(SpriteDestroyValue, val);
        }).setOnComplete(() => {
            Destroy(this.gameObject,5f);
        });

        ShadowSprite.gameObject.SetActive(false);
        BackComponent.Hide(0.5f, 0);
        CallRemoveEvent();
        return 0.5f;
    }

    protected override IEnumerator Action(int index)
    {
        // HpOrigin/2 uses integer division, so an HpOrigin of 111 gives a threshold of 55.
        if (angry==false && HpCurrent<=HpOrigin/2)
        {
            angry = true;
            AudioHelper.PlayOneShot(Audio, angryClip, 1f);
            EmojiAngry.SetActive(true);
            Destroy(EmojiAngry, 3f);
            // The rage sequence takes 4 seconds in total (1 + 2 + 1) before the normal action
            // runs. Each visual is destroyed 3 seconds after it appears, and the angry flag keeps
            // the sequence from running again.
            yield return new WaitForSeconds(1f);
            CastingAngry.SetActive(true);
            AudioHelper.PlayOneShot(Audio, angrycastClip, 1f);
            Destroy(CastingAngry, 3f);
            yield return new WaitForSeconds(2f);
            AudioHelper.PlayOneShot(Audio, powerupClip, 1f);
            
            BuffAngry.SetActive(true);
            Destroy(BuffAngry, 3f);
            // From here on the boss has three action points and range 2, and the angry shader is
            // fully on.
            ActionPoint = 3;
            AttackRange = 2;
            ShowObjectMaterial.SetFloat(AngryShader, 1f);
            yield return new WaitForSeconds(1f);
        }
        yield return base.Action(index);
    }
    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        if(!angry)
        {
            // Calm phase: a target at most 1 away on both axes gets the big slash, and a target
            // within 3 on both axes gets the fireball.
            if (xrange <= 1 && yrange <= 1)
            {
                attackType = 0;
                return  true;
            }
            if (xrange <= AttackRange && yrange <= AttackRange)
            {
                attackType = 1;
                return true;
            }
            return false;
        }
        else
        {
            // rate is 0, 1 or 2, so the cross attack is offered two times in three.
            int rate = Random.Range(0, 3);
            // A target at most 1 away on both axes always gets the fire slash, before the random
            // cross check.
            if(xrange <=1 && yrange <=1)
            {
                attackType = 2;
                return true;
            }
            // The cross also needs CurrentAP to equal ActionPoint, and the target must be at most
            // one column or at most one row away. For example, a target 0 columns and 4 rows away
            // still qualifies.
            if(rate<=1 && (Mathf.Abs(Target.BattlePos.x - this.BattlePos.x)<=1 || Mathf.Abs(Target.BattlePos.y - this.BattlePos.y)<=1))
            {
                if (CurrentAP == ActionPoint)
                {
                    attackType = 3;
                    return true;
                }
            }
            // Otherwise, a target within range 2 on both axes gets the fire nova.
            if (xrange <= AttackRange && yrange <= AttackRange)
            {
                attackType = 4;
                return true;
            }
            return false;
        }
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if(attackType == 0)
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            BaseEffect attackEffect = Instantiate(BigSlashPrefab).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            activeModel.Damage = (DamageOrigin);
            activeModel.Effect = attackEffect;
            BuffBase burn = Instantiate(burnbuff).GetComponent<BuffBase>();
            // Burn uses tag 4 for the slash and fireball and tag 5 for the fire slash and nova.
            // Every burn lasts 10 rounds.
            BuffModel buff = new BuffModel { Buff = burn, BuffTarget = BuffModel.Target.Target, Tag = 4, Round = 10 };
            activeModel.Buffs.Add(buff);
            result[0] = activeModel;
            return result;
        }
        else if (attackType == 1)
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            BaseEffect attackEffect = Instantiate(FireBallPrefab).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            activeModel.Damage = (DamageOrigin);
            activeModel.Effect = attackEffect;
            BuffBase burn = Instantiate(burnbuff).GetComponent<BuffBase>();
            BuffModel buff = new BuffModel { Buff = burn, BuffTarget = BuffModel.Target.Target,Tag=4, Round = 10 };
            activeModel.Buffs.Add(buff);
            result[0] = activeModel;
            return result;
        }
        else if (attackType == 2)
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            // The fire slash effect receives the block list before Init and deals base damage plus
            // 5.
            BaseEffect attackEffect = Instantiate(BigFireSlashPrefab).GetComponent<BaseEffect>();
            (attackEffect as BigFireSlashEffectManager).BlockList = Blocks;
            attackEffect.Init(this, Target, Blocks);
            activeModel.Damage = (DamageOrigin+5);
            activeModel.Effect = attackEffect;
            BuffBase burn = Instantiate(burnbuff).GetComponent<BuffBase>();
            BuffModel buff = new BuffModel { Buff = burn, BuffTarget = BuffModel.Target.Target, Tag = 5, Round = 10 };
            activeModel.Buffs.Add(buff);
            result[0] = activeModel;
            return result;
        }
        else if (attackType == 3)
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            BaseEffect attackEffect = Instantiate(CrossElminatePrefab).GetComponent<BaseEffect>();
            // Only the first cross attack this boss makes gets IsFirst. Every cross instance
            // subscribes to OnFirstShow.
            if (!usedCrossEffect)
            {
                (attackEffect as CrossEliminateEffect).IsFirst = true;
                usedCrossEffect = true;
            }
            (attackEffect as CrossEliminateEffect).OnFirstShow += SkullPrinceManager_OnFirstShow;
            attackEffect.Init(this, Target, Blocks);
            // Exact row or column alignment deals half the player's max HP, otherwise a quarter.
            // With HpMax 75 that is 37 or 18 by integer division. No burn is applied.
            if (Target.BattlePos.x == this.BattlePos.x || Target.BattlePos.y == this.BattlePos.y)
            {
                activeModel.Damage = (GameManager.Instance.PlayerInfo.HpMax/2);
            }
            else
            {
                activeModel.Damage = (GameManager.Instance.PlayerInfo.HpMax/4);
            }
            activeModel.Effect = attackEffect;
            result[0] = activeModel;
            return result;
        }
        else
        {
            BlockActiveModel[] result = new BlockActiveModel[1];
            BlockActiveModel activeModel = new BlockActiveModel();
            BaseEffect attackEffect = Instantiate(FireNovaPrefab).GetComponent<BaseEffect>();
            attackEffect.Init(this, Target, Blocks);
            // The fire nova deals double base damage and adds the FireNova prefix.
            activeModel.Damage = (DamageOrigin*2);
            activeModel.Effect = attackEffect;
            BuffBase burn = Instantiate(burnbuff).GetComponent<BuffBase>();
            BuffModel buff = new BuffModel { Buff = burn, BuffTarget = BuffModel.Target.Target, Tag = 5, Round = 10 };
            activeModel.Buffs.Add(buff);
            activeModel.Prefixs.Add(Prefix.FireNova);
            result[0] = activeModel;
            return result;
        }
    }

    private void SkullPrinceManager_OnFirstShow()
    {
        // The shock text gets a delay of 3 when BattlePos.x is 2 or less, and -3 otherwise.
        var delay = -3;
        if(BattlePos.x<=2)
        {
            delay = 3;
        }
        else
        {
            delay = -3;
        }
        Battle_Manager.ShowShockText("万象灭绝斩", ForceType.CurseForce, delay);
    }

    /// <summary>
    /// Activating the boss returns an empty action model.
    /// </summary>
    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel();
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_SkullPrinceDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_SkullPrince);
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

}
