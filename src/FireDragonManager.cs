/*
 * Defines a boss dragon with several attack modes built on the shared enemy block. OnInit rolls
 * its stats and attaches two 99-round buffs. CheckAttackRange picks a mode from HP thresholds and
 * distance and stores it in attackType, which CalcEnemyAttack turns into an effect and a damage
 * model. At 75%, 50% and 25% HP it can wind up and then release a breath. DirectWound caps each
 * hit at fireShield and keeps the excess in overrideDamage, which AfterDirectWound releases as a
 * nova.
 */
using System;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using UnityEngine.UI;
using Assets.Script.Main;
using Assets.Script.Buff;

public class FireDragonManager : EnemyBaseBlock
{
    [SerializeField]
    private FireNovaEffectManager novaPrefab;
    [SerializeField]
    private BigFirExpoEffectScript fireballPrefab;
    [SerializeField]
    private FireDragonScratchEffectScript scratchPrefab;
    [SerializeField]
    private FlameClawBuff clawBuffPrefab;
    [SerializeField]
    private FireShieldBuffScript fireShieldPrefab;
    [SerializeField]
    private BurnBuffScript burnBuffPrefab;
    [SerializeField]
    private FireBreathReadyEffectScript breathReadyPrefab;
    [SerializeField]
    private FireDragonBreathEffectScript breathPrefab;
    public GameObject GrowlPrefab;
    public AudioClip GrowlClip;
    public fireShieldEffectScript fireShieldEffectPrefab;

    /// <summary>
    /// Each threshold trigger has two slots: CalcEnemyAttack calls Triggering on slot 0 for the
    /// breath windup and on slot 1 for the breath release.
    /// </summary>
    private Trigger Quarter = new Trigger(2);
    private Trigger Half = new Trigger(2);
    private Trigger Quarter3 = new Trigger(2);
    /// <summary>
    /// Makes the breath announcement text appear only for the first breath effect that raises
    /// OnShow.
    /// </summary>
    private bool showText;

    /// <summary>
    /// Breath reach in tiles. It starts at 2 and grows by 2 each time a breath is built, so
    /// successive breaths reach 2, 4 and 6 tiles.
    /// </summary>
    private int breathRange = 2;
    /// <summary>
    /// Per-hit damage cap used by DirectWound, also given to the shield buff as its value.
    /// </summary>
    private int fireShield = 30;
    private int attackType = 1;
    /// <summary>
    /// Damage above the cap from the last DirectWound, which AfterDirectWound consumes; it is reset
    /// to 0 whenever a hit stays within the cap.
    /// </summary>
    private int overrideDamage = 0;

    protected override void OnInit()
    {
        // The integer Random.Range excludes its maximum, so damage is 25 to 29 and HP is 300 to
        // 329.
        DamageOrigin = UnityEngine.Random.Range(25, 30);
        HpOrigin = UnityEngine.Random.Range(300, 330);
        ShieldOrigin = 0;
        ActionPoint = 2;
        AttackRange = 2;
        base.OnInit();
        // Both buffs are built from prefabs and bound to this block with a round count of 99; the
        // shield buff gets fireShield as its value.
        BuffBase buff = Instantiate(clawBuffPrefab).GetComponent<BuffBase>();
        buff.Init(0, Battle_Manager.Blocks, this, 99);
        AddBuff(buff);

        BuffBase shieldBuff = Instantiate(fireShieldPrefab).GetComponent<BuffBase>();
        shieldBuff.Init(fireShield, Battle_Manager.Blocks, this, 99);
        AddBuff(shieldBuff);
    }

    public override float Show(float delay)
    {
        float baseTime = base.Show(delay);

        GameObject go = UnityEngine.Object.Instantiate(GrowlPrefab);
        go.transform.position = this.transform.position;
        AudioHelper.PlayOneShot(Audio, GrowlClip, 1f);
        // The returned time adds the delay plus two seconds to the base time, so a base of 1.0
        // with a delay of 0.5 gives 3.5.
        return baseTime + delay + 2f;
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {

        // The threshold checks run before any distance check, so a windup or breath can fire at
        // any range. With HpMax 300 the lines are 225, 150 and 75; at HP 200 with counts of 0,
        // only the three-quarter check matches and attackType becomes 4.
        if (HpCurrent <= HpMax * 0.25f && Quarter.TriggeredCount == 0)
        {
            attackType = 4;
            return true;
        }
        else if (HpCurrent <= HpMax * 0.5f && Half.TriggeredCount == 0)
        {
            attackType = 4;
            return true;
        }
        else if (HpCurrent <= HpMax * 0.75f && Quarter3.TriggeredCount == 0)
        {
            attackType = 4;
            return true;
        }
        else if (HpCurrent <= HpMax * 0.25f && Quarter.TriggeredCount == 1)
        {
            attackType = 5;
            return true;
        }
        else if (HpCurrent <= HpMax * 0.5f && Half.TriggeredCount == 1)
        {
            attackType = 5;
            return true;
        }
        else if (HpCurrent <= HpMax * 0.75f && Quarter3.TriggeredCount == 1)
        {
            attackType = 5;
            return true;
        }
        else if (xrange <= 1 && yrange <= 1)
        {
            attackType = 1;
            return true;
        }
        else
        {
            if (xrange <= AttackRange && yrange <= AttackRange)
            {
                // If the target is within AttackRange but not adjacent, an even random draw picks
                // the fireball (2) or the fire nova (3).
                if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.5f)
                {
                    attackType = 2;
                    return true;
                }
                else
                {
                    attackType = 3;
                    return true;
                }
            }
            else return false;
        }
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        if (attackType == 4)
        {
            // Slot 0 is marked in a fixed order of three-quarter, then half, then quarter, no
            // matter which threshold check selected attackType 4.
            if (!Quarter3.TriggeredList[0])
            {
                Quarter3.Triggering(0);
            }
            else if (!Half.TriggeredList[0])
            {
                Half.Triggering(0);
            }
            else if (!Quarter.TriggeredList[0])
            {
                Quarter.Triggering(0);
            }

            BlockActiveModel[] model = new BlockActiveModel[1];
            BlockActiveModel block = new BlockActiveModel();
            BaseEffect effect = UnityEngine.Object.Instantiate(breathReadyPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            // The windup deals no damage of its own; it only plays the breath-ready effect.
            block.Damage = 0;
            block.Effect = effect;
            model[0] = block;
            return model;
        }
        else if (attackType == 5)
        {
            // Slot 1 is marked in the same fixed order as the windup's slot 0.
            if (!Quarter3.TriggeredList[1])
            {
                Quarter3.Triggering(1);
            }
            else if (!Half.TriggeredList[1])
            {
                Half.Triggering(1);
            }
            else if (!Quarter.TriggeredList[1])
            {
                Quarter.Triggering(1);
            }

            BlockActiveModel[] model = new BlockActiveModel[1];
            BlockActiveModel block = new BlockActiveModel();
            FireDragonBreathEffectScript effect = UnityEngine.Object.Instantiate(breathPrefab).GetComponent<FireDragonBreathEffectScript>();
            effect.Init(this, Target, Blocks);
            // The breath covers breathRange tiles with four times Damage, so Damage 27 gives 108.
            // block.Damage stays 0, which leaves the harm to the effect's own settings.
            effect.SetRange(breathRange, Damage * 4);
            // The handler is attached to every breath, but showText limits the text to one
            // appearance per dragon.
            effect.OnShow += Effect_OnShow;
            breathRange += 2;
            block.Damage = 0;
            block.Effect = effect;
            model[0] = block;
            return model;
        }
        else if (attackType == 1)
        {
            BlockActiveModel[] model = new BlockActiveModel[1];
            BlockActiveModel block = new BlockActiveModel();
            BaseEffect effect = UnityEngine.Object.Instantiate(scratchPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            block.Damage = Damage;
            block.Effect = effect;
            model[0] = block;
            return model;
        }
        else if (attackType == 2)
        {
            BlockActiveModel[] model = new BlockActiveModel[1];
            BlockActiveModel block = new BlockActiveModel();
            BaseEffect effect = UnityEngine.Object.Instantiate(fireballPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            block.Damage = Damage;
            block.Effect = effect;
            // The fireball also applies a five-round burn whose strength comes from the player's
            // current burn.
            BuffBase buffObj = UnityEngine.Object.Instantiate(burnBuffPrefab).GetComponent<BuffBase>();
            BuffModel buff = new BuffModel
            {
                Buff = buffObj,
                BuffTarget = BuffModel.Target.Target,
                Tag = getPlayerBurnBuffDamage(),
                Round = 5
            };
            block.Buffs.Add(buff);
            model[0] = block;
            return model;
        }
        else
        {
            BlockActiveModel[] model = new BlockActiveModel[1];
            BlockActiveModel block = new BlockActiveModel();
            FireNovaEffectManager effect = UnityEngine.Object.Instantiate(novaPrefab).GetComponent<FireNovaEffectManager>();
            effect.Init(this, Target, Blocks);
            effect.SetNova(2, 5, 5, true);
            // The nova deals 75% of Damage, truncated: 27 * 0.75 = 20.25 becomes 20.
            block.Damage = (int)(Damage * 0.75f);
            block.Effect = effect;

            BuffBase buffObj = UnityEngine.Object.Instantiate(burnBuffPrefab).GetComponent<BuffBase>();
            BuffModel buff = new BuffModel
            {
                Buff = buffObj,
                BuffTarget = BuffModel.Target.Target,
                Tag = getPlayerBurnBuffDamage(),
                Round = 5
            };
            block.Buffs.Add(buff);

            model[0] = block;
            return model;
        }
    }

    private void Effect_OnShow(FireDragonBreathEffectScript sender)
    {
        if (!showText)
        {
            showText = true;

            int movement = -3;
            // The text offset is +3 when BattlePos.x is 2 or less and -3 otherwise.
            if (BattlePos.x <= 2)
            {
                movement = 3;
            }
            else
            {
                movement = -3;
            }
            Battle_Manager.ShowShockText("古龙深呼吸", ForceType.CurseForce, movement);
        }
    }

    private int getPlayerBurnBuffDamage()
    {
        // Burn strength grows with each use: a player with no burn gets 2, and an existing burn
        // whose tag reads 3 gives 4.
        var buff = GameManager.Instance.PlayerInfo.Buffs.Find(t => t.Buff is BurnBuffScript);
        if (buff == null)
        {
            return 2;
        }

        int stack = buff.Buff.GetTag();
        return stack + 1;
    }

    public override DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
    {
        ShowSleepEmoji(false);

        int totalDmg = 0;
        // A dodged hit only raises the wound and dodge events; it leaves HP and overrideDamage
        // unchanged.
        if (resultType == WoundResultType.Dodge)
        {
            OnWoundEvent(this, resultType, 0);
            OnDodgeEvent();
            return new DirectWoundResult() { IsDead = false, TotalDamage = 0 };
        }
        else if (resultType == WoundResultType.Obstruct)
        {
            // Obstructed hits keep 25% and blocked hits keep 75%, rounded, so a blocked 40 becomes
            // 30.
            dmg = Mathf.RoundToInt((float)dmg * 0.25f);
            healthDmg = Mathf.RoundToInt((float)healthDmg * 0.25f);
        }
        else if (resultType == WoundResultType.Block)
        {
            dmg = Mathf.RoundToInt((float)dmg * 0.75f);
            healthDmg = Mathf.RoundToInt((float)healthDmg * 0.75f);
        }

        totalDmg = dmg + healthDmg;
        // With fireShield at 30, a normal hit totaling 50 removes 30 HP, stores 20 in
        // overrideDamage and shows the shield effect. A hit of 30 or less clears overrideDamage.
        if (totalDmg > fireShield)
        {
            overrideDamage = totalDmg - fireShield;
            totalDmg = fireShield;
            showFireShield();
        }
        else
        {
            overrideDamage = 0;
        }

        if (totalDmg > 0)
        {
            HpCurrent -= totalDmg;
        }

        OnWoundEvent(origin, resultType, totalDmg);
        return new DirectWoundResult() { IsDead = Dead, TotalDamage = totalDmg };
    }

    private void showFireShield()
    {
        fireShieldEffectScript sc = GameObject.Instantiate(fireShieldEffectPrefab);
        sc.transform.position = this.transform.position;
    }

    /// <summary>
    /// 返回所需时间
    /// </summary>
    public override float AfterDirectWound(int wound, BaseBlock attackSource)
    {
        // Returns the nova's prepare, effect and after times added together, or 0 when the last
        // DirectWound stayed within the cap. It reads the overrideDamage left by the DirectWound
        // for the same hit, so DirectWound must run first.
        float duration = 0;
        if (overrideDamage > 0)
        {
            int range = 3;
            FireNovaEffectManager nova = GameObject.Instantiate(novaPrefab).GetComponent<FireNovaEffectManager>();
            nova.Init(this, Target, Blocks);
            // The counter nova has radius 3 and passes false where the regular nova attack passes
            // true.
            nova.SetNova(range, 5, 5, false);

            duration = nova.PrepareTime + nova.EffectTime + nova.AfterTime;
            nova.Run(true, WoundResultType.Normal);

            // Only a player within range 3 of the dragon receives the excess damage, after the
            // player's own wound status is rolled.
            if (BlockHelper.IsNearbyWithCenter(Battle_Manager.Player.BattlePos, BattlePos, range))
            {
                WoundResultType resultType;
                bool dmg = GameManager.Instance.PlayerInfo.GetWoundStatus(out resultType);
                GameManager.Instance.PlayerInfo.DirectWound(this, Battle_Manager.Player, dmg, resultType, overrideDamage);
            }
        }

        return duration;
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_FireDragonDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_FireDragon);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
