/*
 * Models an enemy block on the battle grid: its health, shield and attack numbers, how it takes
 * hits and how it acts on its turn. Damage flows from GetWoundStatus, which rolls the kind of hit,
 * into DirectWound, or straight into IndirectWound, and always drains the shield before health.
 * The HpCurrent and ShieldCurrent setters are the one place where values are clamped, the status
 * display is refreshed and the close-to-death, death and boss events are raised. On each turn
 * StartAction resets the action points and then either stops, runs the Action coroutine or runs a
 * frozen variant. Action then alternates between range checks, attacks and PathSelect, which swaps
 * the enemy with a neighbouring block through Move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;

namespace Assets.Script.Block.Base
{

    public abstract class EnemyBaseBlock : BaseBlock
    {
        /// <summary>
        /// Raised only for enemies whose quality is Boss, after every assignment to HpCurrent or
        /// ShieldCurrent.
        /// </summary>
        public delegate void BossStatusChangeDelegate(EnemyBaseBlock sender);
        public event BossStatusChangeDelegate OnBossHpChange;
        public event BossStatusChangeDelegate OnBossShieldChange;


        /// <summary>
        /// One level-up step: the cumulative experience needed to reach the next level, plus the
        /// flat amounts added to max health, shield and damage when that level is reached.
        /// </summary>
        public class LvModel
        {
            public LvModel(int lvexp, int hpincrease, int shieldincrease, int damageincrease)
            {
                LvExp = lvexp;
                HpIncrease = hpincrease;
                ShieldIncrease = shieldincrease;
                DamageIncrease = damageincrease;
            }
            public int LvExp { get; set; }
            public int HpIncrease { get; set; }
            public int ShieldIncrease { get; set; }
            public int DamageIncrease { get; set; }
        }

        private int lv = 1;
        public int Lv
        {
            get { return lv; }
            protected set { lv = value; }
        }

        private int hpOrigin;
        /// <summary>
        /// Setting the origin also resets HpMax and HpCurrent to the same value. HpMax is written
        /// first so that the clamp in the HpCurrent setter compares against the new maximum.
        /// </summary>
        public int HpOrigin
        {
            get { return hpOrigin; }
            protected set
            {
                var val = value;
                hpOrigin = val;
                val = val;
                HpMax = val;
                HpCurrent = val;
            }
        }

        public int HpMax { get; set; }

        private int hpCurrent;
        /// <summary>
        /// Every write goes through here. The value is capped at HpMax and then handled at zero or
        /// below. If CanNotDie is set, health is held at 1, IsCloseToDead is set and OnCloseToDead
        /// fires. Otherwise health becomes 0 and Dead is set, which raises OnDead. Any later write
        /// that again leaves health at or below zero sets Dead again and raises OnDead again.
        /// </summary>
        public int HpCurrent
        {
            get { return hpCurrent; }
            set
            {
                hpCurrent = value;
                if (hpCurrent > HpMax)
                {
                    hpCurrent = HpMax;
                }
                if (hpCurrent <= 0)
                {
                    if (CanNotDie)
                    {
                        hpCurrent = 1;
                        IsCloseToDead = true;
                        if (OnCloseToDead != null)
                            OnCloseToDead(this);
                    }
                    else
                    {
                        hpCurrent = 0;
                        Dead = true;
                    }

                }
                // The status display is refreshed on every write, even when the value did not
                // change, for example after a subtraction of zero.
                if (blockStatus != null)
                    blockStatus.SetHpNum(hpCurrent);

                if (Enemyquality == EnemyQuality.Boss && OnBossHpChange != null)
                    OnBossHpChange(this);
            }
        }

        private int shieldOrigin;
        /// <summary>
        /// Resets ShieldMax and then ShieldCurrent to the given value, in the same order as
        /// HpOrigin and for the same reason.
        /// </summary>
        public int ShieldOrigin
        {
            get { return shieldOrigin; }
            protected set
            {
                var val = value;
                shieldOrigin = val;
                val = val;
                ShieldMax = val;
                ShieldCurrent = val;
            }
        }

        public int ShieldMax { get; set; }

        private int shieldCurrent;
        /// <summary>
        /// Clamped to the range 0 to ShieldMax. Unlike health, reaching zero has no other effect.
        /// </summary>
        public int ShieldCurrent
        {
            get { return shieldCurrent; }
            set
            {
                shieldCurrent = value;
                if (shieldCurrent > ShieldMax)
                {
                    shieldCurrent = ShieldMax;
                }
                if (shieldCurrent < 0)
                {
                    shieldCurrent = 0;
                }
                if (blockStatus != null)
                    blockStatus.SetShieldNum(shieldCurrent);

                if (Enemyquality == EnemyQuality.Boss && OnBossShieldChange != null)
                    OnBossShieldChange(this);
            }
        }

        private int damageOrigin;
        public int DamageOrigin
        {
            get { return damageOrigin; }
            // Writes through the Damage property, so the status display shows the new base attack
            // at once.
            set { damageOrigin = Damage = value; }
        }

        private int damage;
        public int Damage
        {
            get { return damage; }
            set
            {
                damage = value;
                if (blockStatus != null)
                    blockStatus.SetAttack(damage);
            }
        }

        [SerializeField] private EnemyQuality enemyquality;
        public EnemyQuality Enemyquality
        {
            get { return enemyquality; }
        }

        /// <summary>
        /// With these defaults the enemy can reach level 3 at most. Level 2 needs 5 experience, and
        /// level 3 needs 13 experience in total, because currentExp is never reset.
        /// </summary>
        private LvModel[] lvlist = { new LvModel(5, 2, 2, 2), new LvModel(13, 4, 4, 4) };

        public LvModel[] LvList
        {
            get { return lvlist; }
            protected set { lvlist = value; }
        }

        private int currentExp;
        public int CurrentExp
        {
            get { return currentExp; }
        }

        private int rewardRate = 1;
        public int RewardRate
        {
            get { return rewardRate; }
            set { rewardRate = value; }
        }

        private bool dead;
        public bool Dead
        {
            get { return dead; }
            set
            {
                dead = value;
                if (dead && OnDead != null)
                    OnDead(this);
            }
        }

        private bool canNotDie;
        public bool CanNotDie
        {
            get { return canNotDie; }
            set { canNotDie = value; }
        }

        private bool isCloseToDead;
        public bool IsCloseToDead
        {
            get { return isCloseToDead; }
            set { isCloseToDead = value; }
        }

        public delegate void WoundResultDelegate(EnemyBaseBlock sender);
        public event WoundResultDelegate OnBlock;
        public event WoundResultDelegate OnObstruct;
        public event WoundResultDelegate OnDodge;

        /// <summary>
        /// Used by GetWoundStatus as a probability between 0 and 1. The same applies to
        /// obstructRate and dodgeRate below.
        /// </summary>
        [SerializeField, Range(0, 1)] private float blockRate;
        public float BlockRate
        {
            get { return blockRate; }
            set { blockRate = value; }
        }

        [SerializeField, Range(0, 1)] private float obstructRate;
        public float ObstructRate
        {
            get { return obstructRate; }
            set { obstructRate = value; }
        }

        [SerializeField, Range(0, 1)] private float dodgeRate;
        public float DodgeRate
        {
            get { return dodgeRate; }
            set { dodgeRate = value; }
        }

        [SerializeField] private int absorbRate;
        public int AbsorbRate
        {
            get { return absorbRate; }
            set { absorbRate = value; }
        }

        public int ActionPoint { get; protected set; }

        public int CurrentAP { get; protected set; }

        public int AttackRange { get; protected set; }

        public EnemyAttackType AttackType { get; protected set; }

        /// <summary>
        /// Counts the turns this enemy has started. StartAction makes it skip its first turn and
        /// wake on the second.
        /// </summary>
        public int ActiveRound { get; set; }

        public List<BaseBlock> Blocks { get; protected set; }
        [SerializeField] private AudioClip stepClip;


        protected AudioClip StepClip
        {
            get { return stepClip; }
        }

        private EnemyActionAuth actionType;
        public EnemyActionAuth ActionType
        {
            get { return actionType; }
            protected set { actionType = value; }
        }

        protected Material ShowObjectMaterial { get; set; }

        protected SpriteRenderer ShadowSprite { get; set; }

        public delegate void EnemyActionDelegate(EnemyBaseBlock sender);
        public delegate void WoundDelegate(BaseBlock origin, BaseBlock target, WoundResultType woundResultType, int wound);
        public delegate void EnemyAttackDelegate(EnemyBaseBlock sender, int currentAP);

        public event EnemyActionDelegate OnMoveOver;
        public event EnemyActionDelegate OnDead;
        public event EnemyActionDelegate OnCloseToDead;
        public event EnemyAttackDelegate OnAttack;

        public event WoundDelegate OnWound;

        [SerializeField] private Material DestroyMaterial;
        [SerializeField] private BaseEffect attackEffect;
        public BaseEffect AttackEffect
        {
            get { return attackEffect; }
        }
        [SerializeField]
        private AudioClip DeadClip;
        private GameObject emojiSleep;
        /// <summary>
        /// Cached shader property ID for the dissolve value that Kill animates from 0 to 1.
        /// </summary>
        protected int SpriteDestroyValue = Shader.PropertyToID("_Destroyer_Value_1");
        /// <summary>
        /// Total duration of one Move. The hop animation uses half of it to rise and half to land.
        /// </summary>
        protected float MoveSpeed = Global.EnemyMoveSpeed;

        public override float DestoryAnimationTime()
        {
            return 0.3f;
        }

        /// <summary>
        /// Stops every further action and all buffs, then plays a 0.5-second dissolve through
        /// DestroyMaterial. After that the object is scaled to zero and destroyed 5 seconds later.
        /// The returned 0.5 matches the tween length, so a caller can wait out the animation.
        /// </summary>
        public virtual float Kill()
        {
            Freeze(EnemyActionAuth.AllStop);
            blockStatus.transform.localScale = Vector3.zero;

            foreach (var b in BuffList)
            {
                b.Stop();
            }

            AudioHelper.PlayOneShot(Audio, DeadClip);
            ShowObject.GetComponent<Renderer>().material = DestroyMaterial;
            // Reads the material back from the renderer, so the tween writes to the instance the
            // renderer is actually using.
            ShowObjectMaterial = ShowObject.GetComponent<Renderer>().material;

            LeanTween.value(gameObject, 0, 1, 0.5f).setOnUpdate((float val) =>
            {
                ShowObjectMaterial.SetFloat(SpriteDestroyValue, val);
            }).setOnComplete(() =>
            {
                transform.localScale = Vector3.zero;
                Destroy(gameObject, 5);
            });

            ShadowSprite.gameObject.SetActive(false);
            BackComponent.Hide(0.5f);
            // Raises the removal notification at once, without waiting for the dissolve to finish.
            CallRemoveEvent();
            return 0.5f;
        }

        public override void DestorySelf()
        {
            CallRemoveEvent();
            Destroy(gameObject, 3);
        }

        public BaseBlock Target { get; protected set; }

        protected AudioClip Deadclip
        {
            get
            {
                return DeadClip;
            }
        }

        /// <summary>
        /// Fades the sprite in and grows it from half to full battle scale over showTime, both
        /// starting after delay. The start sound plays when the scale tween begins. The returned
        /// wait also covers the short emoji delay; for example, delay 0.2 and showTime 0.3 give 0.2
        /// + 0.3 + 0.1 = 0.6.
        /// </summary>
        public override float Show(float delay)
        {
            ShowObjectSprite.color = new Color(1, 1, 1, 0);

            LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), showTime).setOnUpdate((Color val) =>
            {
                ShowObjectSprite.color = val;
            }).setDelay(delay);


            LeanTween.scale(gameObject, new Vector2(Global.BattleBlockScale * 0.5f, Global.BattleBlockScale * 0.5f), 0);
            LeanTween.scale(gameObject, new Vector2(Global.BattleBlockScale, Global.BattleBlockScale), showTime).setDelay(delay).setOnStart(() =>
            {
                PlayShowSound();

            });

            BackComponent.Show(showTime, delay);

            var t = ShowStartEmoji(delay + showTime);
            return delay + showTime + t;
        }

        /// <summary>
        /// SetLevel runs first, so that any rescaled health and shield are already in place when
        /// the status numbers are pushed below.
        /// </summary>
        protected override void OnInit()
        {
            SetLevel();

            Blocks = Battle_Manager.Blocks;
            MainType = BlockType.Enemy;
            LinkFitType = new[] {BlockType.Attack, BlockType.Enemy, BlockType.EnemyOnly};
            LinkNextType = BlockType.Enemy;
            ActiveRound = 0;
            AttackType = EnemyAttackType.ImmediatelyAttack;
            blockStatus.SetAttack(Damage);
            blockStatus.SetHpNum(HpCurrent);
            blockStatus.SetShieldNum(ShieldCurrent);

            // Each enemy gets its own shadow as a child at its centre. The shadow stays hidden
            // except while the enemy is moving or attacking.
            var sObj = Instantiate(Global.BlockShadow);
            sObj.transform.SetParent(transform);
            sObj.transform.localPosition = Vector3.zero;
            sObj.transform.localScale = Vector3.one;

            ShadowSprite = sObj.GetComponent<SpriteRenderer>();
            ShadowSprite.gameObject.SetActive(false);

            SetTarget();
        }

        /// <summary>
        /// On game level 0, health and shield are cut to 80% and truncated; for example, 25 health
        /// becomes 20. The origin setters also refill the current values.
        /// </summary>
        private void SetLevel()
        {
            if (Battle_Manager.CurrentGameLevel == 0)
            {
                HpOrigin = (int)(HpOrigin * 0.8f);
                ShieldOrigin = (int)(ShieldOrigin * 0.8f);
            }
        }

        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Enemy;
            CurrentUpgrade = upgrade;
        }

        /// <summary>
        /// Adds one experience point per call until the level table is exhausted. Passing a
        /// threshold adds that step's bonuses to both the max and the current values. Because the
        /// step is read as LvList[Lv - 1], levels never skip, and at most one level is gained per
        /// call.
        /// </summary>
        public virtual void AddExp()
        {
            // With two table entries this returns once Lv reaches 3, which keeps LvList[Lv - 1]
            // inside the array.
            if (Lv >= LvList.Count() + 1)
                return;

            currentExp++;

            if (currentExp >= LvList[Lv - 1].LvExp)
            {
                HpMax += LvList[Lv - 1].HpIncrease;
                HpCurrent += LvList[Lv - 1].HpIncrease;

                ShieldMax += LvList[Lv - 1].ShieldIncrease;
                ShieldCurrent += LvList[Lv - 1].ShieldIncrease;

                Damage += LvList[Lv - 1].DamageIncrease;

                Lv++;
            }
        }

        protected override void SetUpgrade()
        {
        }

        protected virtual void SetTarget()
        {
            Target = Battle_Manager.Player;
        }

        /// <summary>
        /// Makes up to three independent rolls in a fixed order: dodge, then obstruct, then block.
        /// The first roll that succeeds decides the result, so a high dodge rate hides the other
        /// two. The return value is false only for a dodge, which means the hit does nothing.
        /// </summary>
        public bool GetWoundStatus(out WoundResultType resultType)
        {
            resultType = WoundResultType.Normal;

            if (UnityEngine.Random.Range(0.0f, 1.0f) <= DodgeRate)
            {
                resultType = WoundResultType.Dodge;
                return false;
            }
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= ObstructRate)
            {
                resultType = WoundResultType.Obstruct;
                return true;
            }
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= BlockRate)
            {
                resultType = WoundResultType.Block;
                return true;
            }

            return true;
        }

        /// <summary>
        /// Scales the normal and health-only damage by the hit kind, removes the forced shield
        /// damage, then applies the normal damage to the shield first and the rest to health. For
        /// example, 12 damage against a shield of 5 with Block becomes 9, so the shield drops to 0
        /// and health loses 4.
        /// </summary>
        public virtual DirectWoundResult DirectWound(BaseBlock origin, bool AcceptEffect, WoundResultType resultType, int dmg, int shieldDmg = 0, int healthDmg = 0)
        {
            ShowSleepEmoji(false);
            int total = 0;

            // A dodge reports a zero wound and raises OnDodge. No value is changed.
            if (resultType == WoundResultType.Dodge)
            {
                OnWoundEvent(this, resultType, 0);
                OnDodgeEvent();
                return new DirectWoundResult() { IsDead = false, TotalDamage = 0 };
            }
            else if (resultType == WoundResultType.Obstruct)
            {
                // Obstruct keeps a quarter of the damage: 12 becomes 3. Block below keeps three
                // quarters: 12 becomes 9.
                dmg = Mathf.RoundToInt(dmg * 0.25f);
                healthDmg = Mathf.RoundToInt(healthDmg * 0.25f);
            }
            else if (resultType == WoundResultType.Block)
            {
                dmg = Mathf.RoundToInt(dmg * 0.75f);
                healthDmg = Mathf.RoundToInt(healthDmg * 0.75f);
            }

            // Forced shield damage is capped at the remaining shield and written to the backing
            // field, so it triggers no display refresh or boss event by itself.
            if (shieldDmg > 0)
            {
                if (shieldDmg > shieldCurrent)
                    shieldDmg = shieldCurrent;

                shieldCurrent -= shieldDmg;
            }

            // When the damage equals the shield, the else branch runs with zero left over, and the
            // HpCurrent setter still runs.
            if (dmg < ShieldCurrent)
                ShieldCurrent -= dmg;
            else
            {
                var r = dmg - ShieldCurrent;
                ShieldCurrent = 0;
                HpCurrent -= r;
            }

            if (healthDmg > 0)
            {
                HpCurrent -= healthDmg;
            }

            // The reported total adds the three amounts after scaling and capping. It is not how
            // much shield and health actually went down; for example, extra damage beyond the
            // remaining health is still counted.
            total = shieldDmg + dmg + healthDmg;
            OnWoundEvent(origin, resultType, total);
            return new DirectWoundResult() { IsDead = Dead, TotalDamage = total };
        }

        /// <summary>
        /// Applies damage from a non-block source the same way, shield first and then health, with
        /// no wound-result roll or scaling. It reports the wound with a null origin.
        /// </summary>
        public virtual void IndirectWound(int playerdamage)
        {
            ShowSleepEmoji(false);
            int total = 0;
            if (playerdamage < ShieldCurrent)
                ShieldCurrent -= playerdamage;
            else
            {
                var r = playerdamage - ShieldCurrent;
                ShieldCurrent = 0;
                HpCurrent -= r;
            }
            total = playerdamage;
            OnWoundEvent(null, WoundResultType.Normal, total);
        }

        public virtual float AfterDirectWound(int wound, BaseBlock attackSource)
        {
            return 0f;
        }

        protected void OnWoundEvent(BaseBlock origin, WoundResultType resultType, int dmg)
        {
            if (OnWound != null)
                OnWound(origin, this, resultType, dmg);
        }

        protected void OnDodgeEvent()
        {
            if (OnDodge != null)
                OnDodge(this);
        }

        public override BlockActiveModel ActiveTest()
        {
            return new BlockActiveModel();
        }

        /// <summary>
        /// If the enemy is free to act, it takes the given restriction. AllStop then overrides any
        /// state except OnlyAttack, so an OnlyAttack freeze stays in place when AllStop is
        /// requested on top of it. StartAction puts the state back to AllActionGreen after one
        /// turn.
        /// </summary>
        public virtual void Freeze(EnemyActionAuth enemyActonType)
        {
            if (ActionType == EnemyActionAuth.AllActionGreen)
                ActionType = enemyActonType;
            if (ActionType != EnemyActionAuth.OnlyAttack && enemyActonType == EnemyActionAuth.AllStop)
                ActionType = enemyActonType;

            if (ActionType == EnemyActionAuth.AllStop)
                return;
        }

        /// <summary>
        /// Refreshes the target and refills the action points before any early exit, so CurrentAP
        /// is never stale. A dead enemy ends its turn at once. Each path ends the turn by calling
        /// StopAction, either directly or from the Action coroutine.
        /// </summary>
        public void StartAction(int index, PlayerBaseBlock player)
        {
            SetTarget();
            CurrentAP = ActionPoint;

            if (Dead)
            {
                freezeAll();
                return;
            }

            ActiveRound++;

            // ActiveRound is 1 on the first call, so a newly shown enemy always skips that turn.
            // On turn 2 it wakes and its sleep emoji is removed.
            if (ActiveRound < 2)
            {
                StopAction();
                return;
            }
            else if (ActiveRound == 2)
            {
                ShowSleepEmoji(false);
            }

            if (CurrentAP <= 0)
            {
                StopAction();
                return;
            }
            else if (ActionType == EnemyActionAuth.AllActionGreen)
            {
                // Action runs as a coroutine, so control returns here, and the state is reset
                // below before the enemy has finished acting.
                StartCoroutine(Action(index));
            }
            else if (ActionType == EnemyActionAuth.OnlyAttack)
            {
                freezeMove(player);
            }
            else
            {
                freezeAll();
            }

            // Any freeze lasts for exactly one turn.
            ActionType = EnemyActionAuth.AllActionGreen;
        }

        protected virtual void StopAction()
        {
            if (OnMoveOver != null)
                OnMoveOver(this);
        }

        /// <summary>
        /// Enemies are staggered by 0.1 seconds per index, so several do not start on the same
        /// frame. Each pass either attacks, which spends all the remaining points, or moves one
        /// cell, which spends one point.
        /// </summary>
        protected virtual IEnumerator Action(int index)
        {
            yield return new WaitForSeconds(0.1f * index);

            while (CurrentAP > 0)
            {
                int xdir = 0;
                int ydir = 0;
                float xrange;
                float yrange;
                GetTargetRange(out xrange, out xdir, out yrange, out ydir);

                if (CheckAttackRange(xrange, xdir, yrange, ydir))
                {
                    if (CheckAttackType(xrange, yrange, xdir, ydir) == EnemyAttackType.ImmediatelyAttack)
                    {
                        // For an immediate attack this coroutine does not call StopAction. It
                        // hands the remaining points to OnAttack subscribers.
                        if (OnAttack != null)
                            OnAttack(this, CurrentAP);
                        CurrentAP = 0;
                    }
                    else
                    {
                        // A charging enemy waits for the length returned by StartCharging and then
                        // ends its turn.
                        var wait = StartCharging(xrange, yrange, xdir, ydir);
                        CurrentAP = 0;

                        yield return new WaitForSeconds(wait);
                        StopAction();
                    }
                }
                else
                {
                    yield return StartCoroutine(PathSelect(xrange, yrange, xdir, ydir));
                    CurrentAP--;
                    if (CurrentAP == 0)
                    {
                        StopAction();
                    }
                }
                yield return new WaitForSeconds(0.01f);
            }
        }

        /// <summary>
        /// Tries up to three times to swap with a free neighbour, using the cells that
        /// BlockHelper.SearchNearbyNature returns around BattlePos. The cell one diagonal step
        /// toward the target is preferred. Next comes any neighbour that keeps or advances each
        /// coordinate toward the target, then a filter on the axis with the larger distance. On the
        /// third try the fallback is any neighbour. A cell counts as free while its LockFrom is
        /// empty. The cell is locked with this block's key before moving, and Move releases it. If
        /// all three tries fail, the enemy does not move.
        /// </summary>
        protected virtual IEnumerator PathSelect(float xrange, float yrange, int xdir, int ydir)
        {
            BaseBlock MoveTarget = null;

            for (int j = 0; j < 3; j++)
            {
                yield return new WaitForSeconds(0.01f);

                var canuse = BlockHelper.SearchNearbyNature(Blocks, BattlePos.x, BattlePos.y);
                if (!canuse.Any())
                {
                    continue;
                }

                // A cell qualifies when its x is the same as the enemy's or one step in xdir, and
                // the same holds for y. For example, an enemy at (2,2) chasing with xdir 1 and
                // ydir 0 accepts (3,2) but not (1,2) or (3,3).
                var diraval = canuse.Where(t => (t.BattlePos.x == BattlePos.x || t.BattlePos.x == BattlePos.x + xdir) && (t.BattlePos.y == BattlePos.y || t.BattlePos.y == BattlePos.y + ydir));

                if (diraval.Count() > 0)
                {
                    foreach (var d in diraval)
                    {
                        if (d.BattlePos.x == BattlePos.x + xdir && d.BattlePos.y == BattlePos.y + ydir)
                            MoveTarget = d;
                    }

                    if (MoveTarget == null)
                        MoveTarget = diraval.ToList()[UnityEngine.Random.Range(0, diraval.Count())];

                    if (MoveTarget.LockFrom == string.Empty)
                    {
                        MoveTarget.LockFrom = BlockKey;
                        yield return StartCoroutine(Move(MoveTarget));
                        break;
                    }
                }
                else
                {
                    // Ties go to the x axis; for example, xrange 2 and yrange 2 take the x branch.
                    if (xrange >= yrange)
                    {

                        var aval = canuse.Where(t => t.BattlePos.x <= BattlePos.x + xdir);
                        if (aval.Count() > 0)
                        {
                            MoveTarget = aval.ToList()[UnityEngine.Random.Range(0, aval.Count())];

                            if (MoveTarget.LockFrom == string.Empty)
                            {
                                MoveTarget.LockFrom = BlockKey;
                                yield return StartCoroutine(Move(MoveTarget));
                                break;
                            }
                            continue;
                        }
                    }
                    else
                    {
                        var aval = canuse.Where(t => t.BattlePos.y <= BattlePos.y + ydir);
                        if (aval.Count() > 0)
                        {
                            MoveTarget = aval.ToList()[UnityEngine.Random.Range(0, aval.Count())];
                            if (MoveTarget.LockFrom == string.Empty)
                            {
                                MoveTarget.LockFrom = BlockKey;
                                yield return StartCoroutine(Move(MoveTarget));
                                break;
                            }
                            continue;
                        }
                    }
                    if (j == 2)
                    {
                        MoveTarget = canuse.ToList()[UnityEngine.Random.Range(0, canuse.Count())];
                        if (MoveTarget.LockFrom == string.Empty)
                        {
                            MoveTarget.LockFrom = BlockKey;
                            yield return StartCoroutine(Move(MoveTarget));
                            break;
                        }
                    }
                }
            }

        }

        protected virtual EnemyAttackType CheckAttackType(float xrange, float yrange, int xdir, int ydir)
        {
            return EnemyAttackType.ImmediatelyAttack;
        }

        protected virtual float StartCharging(float xrange, float yrange, int xdir, int ydir)
        {
            return 0f;
        }

        /// <summary>
        /// Swaps grid positions and screen positions with the target block over MoveSpeed seconds.
        /// The sprite and its back component hop up and to the left and then land. Sorting orders
        /// are raised during the move, so the moving enemy draws above other blocks, and are
        /// restored when it ends.
        /// </summary>
        protected virtual IEnumerator Move(BaseBlock target)
        {
            var oldbattlepos = BattlePos;
            Vector2 oldpos = transform.position;

            var oldtargetbattlepos = target.BattlePos;
            var oldtargetpos = target.transform.position;

            ShowObjectSprite.sortingOrder = 100;
            ShadowSprite.sortingOrder = 70;

            BackComponent.ReadyMove();
            blockStatusCanvas.sortingOrder = 150;
            AudioHelper.PlayOneShot(Audio, stepClip);

            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 1, MoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, -0.5f, MoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalY(BackComponent.gameObject, 1, MoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(BackComponent.gameObject, -0.5f, MoveSpeed / 2).setEaseOutCirc();

            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0, MoveSpeed / 2).setDelay(MoveSpeed / 2);
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0, MoveSpeed / 2).setDelay(MoveSpeed / 2);
            LeanTween.moveLocalY(BackComponent.gameObject, 0, MoveSpeed / 2).setDelay(MoveSpeed / 2);
            LeanTween.moveLocalX(BackComponent.gameObject, 0, MoveSpeed / 2).setDelay(MoveSpeed / 2);

            LeanTween.move(gameObject, oldtargetpos, MoveSpeed).setOnStart(() =>
            {
                // Both BattlePos values change when the tweens start, not when they end, so range
                // checks made during the animation already see the new cells.
                BattlePos = oldtargetbattlepos;
                ShadowSprite.gameObject.SetActive(true);

            }).setOnComplete(() =>
            {
                ShowObjectSprite.sortingOrder = ShowObjectOrder;
                ShadowSprite.sortingOrder = -2;
                ShadowSprite.gameObject.SetActive(false);
                BackComponent.FinishMove();
                blockStatusCanvas.sortingOrder = 50;
            });

            LeanTween.move(target.gameObject, oldpos, MoveSpeed).setOnStart(() =>
            {
                target.BattlePos = oldbattlepos;
            }).setOnComplete(() =>
            {
                // Releases the lock taken in PathSelect only when the swap animation has finished.
                target.LockFrom = string.Empty;
            });

            yield return new WaitForSeconds(MoveSpeed);

        }

        /// <summary>
        /// Used when the enemy may attack but not move: it attacks only if the target is already in
        /// range, and always ends the turn.
        /// </summary>
        protected virtual void freezeMove(PlayerBaseBlock player)
        {
            float xrange;
            float yrange;
            int xdir = 0;
            int ydir = 0;
            GetTargetRange(out xrange, out xdir, out yrange, out ydir);

            if (CheckAttackRange(xrange, xdir, yrange, ydir))
            {
                if (OnAttack != null)
                    OnAttack(this, CurrentAP);
            }
            StopAction();
        }

        protected virtual void freezeAll()
        {
            StopAction();
        }

        /// <summary>
        /// A Charging attack type always counts as in range. Otherwise both axis distances must be
        /// within AttackRange, which makes the reach a square. For example, with a range of 1, an
        /// offset of (1,1) is in reach but (2,1) is not.
        /// </summary>
        protected virtual bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
        {
            if (AttackType == EnemyAttackType.Charging)
                return true;

            if (xrange > AttackRange)
                return false;
            if (yrange > AttackRange)
                return false;
            return true;
        }

        /// <summary>
        /// Gives the absolute distance and the step direction (-1, 0 or 1) on each axis from this
        /// enemy to Target. For example, self at (3,4) and target at (1,4) give xrange 2, xdir -1,
        /// yrange 0 and ydir 0.
        /// </summary>
        protected void GetTargetRange(out float xrange, out int xdir, out float yrange, out int ydir) //get target to self attack position
        {
            var t = Target;

            xrange = Mathf.Abs(t.BattlePos.x - BattlePos.x);
            if (t.BattlePos.x > BattlePos.x)
                xdir = 1;
            else if (t.BattlePos.x < BattlePos.x)
                xdir = -1;
            else
                xdir = 0;

            yrange = Mathf.Abs(t.BattlePos.y - BattlePos.y);
            if (t.BattlePos.y > BattlePos.y)
                ydir = 1;
            else if (t.BattlePos.y < BattlePos.y)
                ydir = -1;
            else
                ydir = 0;
        }

        /// <summary>
        /// Builds a single attack entry that carries the current Damage, including level-up
        /// bonuses, and a new instance of the attack effect aimed at Target.
        /// </summary>
        public virtual BlockActiveModel[] CalcEnemyAttack(int currentAP)
        {
            var list = new BlockActiveModel[1];
            var model = new BlockActiveModel();
            var attackvalue = Damage;

            var effect = Instantiate(AttackEffect).GetComponent<BaseEffect>();

            effect.Init(this, Target, Blocks);

            model.Damage = attackvalue;
            model.Effect = effect;

            list[0] = model;
            return list;
        }

        /// <summary>
        /// Leans the sprite half a cell vertically and a quarter cell horizontally, away from the
        /// target, as a wind-up. The tween takes half of PlayerMoveSpeed, but the coroutine waits
        /// the full duration. FinishAttack undoes the offsets and the sorting changes, so the two
        /// calls are meant to be paired.
        /// </summary>
        public virtual IEnumerator ReadyAttack(BaseBlock target)
        {
            ShowObjectSprite.sortingOrder = 100;
            ShadowSprite.sortingOrder = 70;
            ShadowSprite.gameObject.SetActive(true);

            BackComponent.ReadyMove();
            blockStatusCanvas.sortingOrder = 150;

            var xdir = 1;
            var ydir = 1;

            if (target.BattlePos.x > BattlePos.x)
                xdir = -1;

            if (target.BattlePos.y > BattlePos.y)
                ydir = -1;

            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0.5f * ydir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0.25f * xdir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalY(BackComponent.gameObject, 0.5f * ydir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(BackComponent.gameObject, 0.25f * xdir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();

            yield return new WaitForSeconds(Global.PlayerMoveSpeed);
        }

        /// <summary>
        /// Returns the offsets to zero over a quarter of PlayerMoveSpeed, then restores the normal
        /// sorting orders and hides the shadow.
        /// </summary>
        public virtual IEnumerator FinishAttack()
        {
            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0, Global.PlayerMoveSpeed / 4);
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0, Global.PlayerMoveSpeed / 4);
            LeanTween.moveLocalY(BackComponent.gameObject, 0, Global.PlayerMoveSpeed / 4);
            LeanTween.moveLocalX(BackComponent.gameObject, 0, Global.PlayerMoveSpeed / 4);

            yield return new WaitForSeconds(Global.PlayerMoveSpeed / 4);

            ShowObjectSprite.sortingOrder = ShowObjectOrder;
            BackComponent.FinishMove();
            blockStatusCanvas.sortingOrder = 50;
            ShadowSprite.sortingOrder = -2;
            ShadowSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// Goes through the HpCurrent setter, so healing is capped at HpMax; for example, 8 of 10
        /// health healed by 5 gives 10.
        /// </summary>
        public virtual void Heal(int heal)
        {
            HpCurrent += heal;
        }

        /// <summary>
        /// Triggers the buffs in list order and returns the longest time any of them needs; for
        /// example, times 0.2 and 0.5 give 0.5. The loop ends at the first null entry or as soon as
        /// the enemy is dead, so a buff that kills it stops the rest.
        /// </summary>
        public override float ActiveBuff()
        {
            var wait = 0f;

            foreach (var t in BuffList)
            {
                if (!Dead && t != null)
                {
                    var time = t.BuffActive();
                    if (time > wait)
                        wait = time;
                }
                else
                    break;
            }

            return wait;
        }

        /// <summary>
        /// Finds the first buff whose type is T. If its self-explosion reports success, that buff
        /// is removed from the list and true is returned. It returns false when no such buff exists
        /// or when the explosion reports failure.
        /// </summary>
        public bool ExplosionBuff<T>()
        {
            BuffBase cd = null;
            foreach (var b in BuffList)
            {
                if (b is T)
                {
                    cd = b;
                    break;
                }
            }

            if (cd != null)
            {
                if (cd.ExplosionBuffSelf())
                {
                    BuffList.Remove(cd);
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public virtual void SmallTwist(float preparetime, float effecttime, float aftertime)
        {

        }

        /// <summary>
        /// Moves the sprite, shadow, status canvas and back component onto the same sorting layer,
        /// so they stay drawn together.
        /// </summary>
        public void SetLayer(string layername)
        {
            ShowObjectSprite.sortingLayerName = layername;
            ShadowSprite.sortingLayerName = layername;
            blockStatusCanvas.sortingLayerName = layername;
            BackComponent.SetLayer(layername);
        }

        /// <summary>
        /// The value tween is used only as a timer that shows the sleep emoji once delay has
        /// passed. The returned 0.1 is the extra wait that Show adds to its total.
        /// </summary>
        protected float ShowStartEmoji(float delay)
        {
            LeanTween.value(0, 1, delay).setOnComplete(() =>
            {
                ShowSleepEmoji(true);
            });
            return 0.1f;
        }

        /// <summary>
        /// Each call with true creates a new emoji and keeps a reference only to the latest one.
        /// Calling with false destroys that one and clears the reference, and does nothing when
        /// none is shown.
        /// </summary>
        public void ShowSleepEmoji(bool show)
        {
            if (show)
            {
                emojiSleep = Instantiate(Global.EmojiSleep);
                emojiSleep.transform.SetParent(transform);
                emojiSleep.transform.localPosition = new Vector3(1f, 0.5f);
                emojiSleep.transform.localScale = Vector3.one;
            }
            else if (emojiSleep != null)
            {
                Destroy(emojiSleep);
                emojiSleep = null;
            }
        }

        /// <summary>
        /// A short-lived shock emoji, placed above the sleep emoji's position and destroyed after 2
        /// seconds.
        /// </summary>
        protected void ShowShockEmoji()
        {
            var emoji = Instantiate(Global.EmojiShock);
            emoji.transform.SetParent(transform);
            emoji.transform.localPosition = new Vector3(1f, 1.5f);
            emoji.transform.localScale = Vector3.one;
            Destroy(emoji, 2f);
        }


        public override string GetBasicDesc()
        {
            return string.Empty;
        }

        protected override int GetBasicDescValue()
        {
            return 0;
        }


        public override BlockActiveModel ActiveBlock()
        {
            return null;
        }
    }

}
