/*
 * Manages a buff icon attached to a block through its whole life. Init stores the target and block
 * list, and BaseInit sets the round count, finds the child UI parts and colours the border.
 * BuffStart runs a begin hook. BuffActive is the per-round step: it counts down, plays a pop tween
 * and runs the effect. BuffOver, BuffClear, WaitOver and ExplosionBuffSelf end the buff through
 * Over, then shrink or destroy the object. Begin, CheckActive, Active and Over each route to a
 * Player, Enemy or Other variant by Target.MainType, and subclasses supply those variants. Init
 * must run before any other call, because these hooks read Target and the UI fields.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Buff
{
    public abstract class BuffBase : MonoBehaviour
    {
        [SerializeField]
        private string id;
        /// <summary>
        /// 标识ID，唯一
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }
        }

        [SerializeField]
        private string buffname;
        /// <summary>
        /// Buff名称
        /// </summary>
        public string BuffName
        {
            get
            {
                return buffname;
            }
        }


        /// <summary>
        /// Set only by BaseInit when round is 99. A forever buff skips the per-round decrement in
        /// BuffActive and hides its round text.
        /// </summary>
        private bool forever;

        /// <summary>
        /// 永久Buff
        /// </summary>
        public bool Forever
        {
            get
            {
                return forever;
            }
        }

        [SerializeField]
        private int activeRound;
        /// <summary>
        /// 生效回合数
        /// </summary> 
        public int ActiveRound
        {
            get
            {
                return activeRound;
            }
            protected set
            {
                activeRound = value;
            }
        }
        /// <summary>
        /// 当前回合
        /// </summary>
        private int currentRound;


        [SerializeField]
        private BuffType bufftype;
        /// <summary>
        /// Buff类型
        /// </summary>
        public BuffType Bufftype
        {
            get
            {
                return bufftype;
            }
        }

        [SerializeField]
        private Sprite iconSprite;
        /// <summary>
        /// 图标
        /// </summary>
        public Sprite IconSprite
        {
            get
            {
                return iconSprite;
            }
        }
        [SerializeField]
        private AttackType buffAttackType;
        /// <summary>
        /// 生效类型
        /// </summary>
        public AttackType BuffAttackType
        {
            get
            {
                return buffAttackType;
            }
        }
        /// <summary>
        /// 作用目标
        /// </summary>
        public BaseBlock Target { get; set; }

        [SerializeField]
        private bool activeOnPlayerMove;


        /// <summary>
        /// 玩家每动一格是否生效
        /// </summary>
        public bool ActiveOnPlayerMove
        {
            get
            {
                return activeOnPlayerMove;
            }
            set
            {
                activeOnPlayerMove = value;
            }
        }

        /// <summary>
        /// 当前回合
        /// </summary>
        public int CurrentRound
        {
            get
            {
                return currentRound;
            }
            // Each change refreshes the round label, if it has been found, and raises
            // OnCurrentRoundChange. The null check matters because BaseInit assigns the round
            // before it looks up the child text.
            protected set
            {
                currentRound = value;
                if (roundtext != null)
                {
                    roundtext.text = this.CurrentRound.ToString();
                }
                if (OnCurrentRoundChange != null)
                    OnCurrentRoundChange.Invoke(this);
            }
        }

        /// <summary>
        /// Cleared by Stop. Once it is false, BuffActive returns 0 without counting, and Active
        /// skips the effect even when called from a tween that is already running.
        /// </summary>
        protected bool Actived { get; private set; }
        protected List<BaseBlock> BlockList { get; set; }
        protected PlayerBaseBlock Player { get; set; }

        protected BattleManager Battle_Manager { get; private set; }

        public delegate void BuffChangeDelegate(BuffBase sender);

        public event BuffChangeDelegate OnCurrentRoundChange;


        /// <summary>
        /// Found by child name in BaseInit. The object needs children named back, Image, border and
        /// round, or the GetComponent calls there throw on a null Find result.
        /// </summary>
        Image back, icon, border;
        Text roundtext;

        /// <summary>
        /// 结算时间
        /// </summary>
        public float ActiveTime;

        /// <summary>
        /// 结束时间
        /// </summary>
        public float OverTime;

        /// <summary>
        /// 准备时间
        /// </summary>
        public float PrepareTime = 0.15f;

        /// <summary>
        /// 是否时等待结束的buff
        /// </summary>
        public bool IsWaitOver { get; private set; }


        [SerializeField]
        private BaseWoundEffect exlposionWound;

        /// <summary>
        /// 爆炸伤害
        /// </summary>
        public BaseWoundEffect ExlposionWound
        {
            get
            {
                return exlposionWound;
            }
        }

        [SerializeField]
        private AudioClip explosionClip;
        /// <summary>
        /// 爆炸声音
        /// </summary>
        public AudioClip ExplosionClip
        {
            get
            {
                return explosionClip;
            }
        }

        [SerializeField]
        private bool unCleanse;

        /// <summary>
        /// 不可被清除
        /// </summary>
        public bool UnCleanse
        {
            get
            {
                return unCleanse;
            }
        }

        /// <summary>
        /// round selects how the count is set. The default -99 keeps the serialized ActiveRound, 99
        /// marks the buff forever and shows 99, and any other value becomes both ActiveRound and
        /// CurrentRound (round 3 gives 3 and 3).
        /// </summary>
        protected void BaseInit(int round = -99)
        {
            if (round == -99)
            {
                this.CurrentRound = ActiveRound;
            }
            else if (round == 99)
            {
                forever = true;
                this.CurrentRound = 99;
            }
            else
            {
                this.CurrentRound = this.ActiveRound = round;
            }
            // A fresh GUID on each init gives every buff instance its own Key, even two copies of
            // the same prefab.
            this.Key = Guid.NewGuid().ToString();
            back = this.transform.Find("back").GetComponent<Image>();
            icon = this.transform.Find("Image").GetComponent<Image>();
            border = this.transform.Find("border").GetComponent<Image>();
            roundtext = this.transform.Find("round").GetComponent<Text>();
            this.Actived = true;

            this.setBorderColor();
            icon.sprite = this.IconSprite;
            // Set again here because the CurrentRound assignments above ran while roundtext was
            // still null, so they left the label untouched.
            this.roundtext.text = this.CurrentRound.ToString();
            // Forever buffs hide the counter, since BuffActive never counts them down.
            if (Forever)
            {
                this.roundtext.enabled = false;
            }


        }


        /// <summary>
        /// Each BuffType value maps to its global border colour. A value outside the three leaves
        /// the colour from the prefab.
        /// </summary>
        private void setBorderColor()
        {
            if (this.Bufftype == BuffType.Buff)
            {
                this.border.color = Global.BuffBorderColor;
            }
            if (this.Bufftype == BuffType.Debuff)
            {
                this.border.color = Global.DebuffBorderColor;
            }
            if (this.Bufftype == BuffType.Nature)
            {
                this.border.color = Global.NatureBorderColor;
            }
        }

        /// <summary>
        /// 重置设置
        /// </summary>
        public virtual void SetItemPlace()
        {
            // Fixed layout sizes: a 140-square back and border, an 80-square icon, and round text
            // at up to 60 points with an outline added.
            back.rectTransform.sizeDelta = new Vector2(140, 140);
            border.rectTransform.sizeDelta = new Vector2(140, 140);
            icon.rectTransform.sizeDelta = new Vector2(80, 80);
            roundtext.resizeTextMaxSize = 60;
            this.roundtext.fontSize = 60;
            var outline = roundtext.gameObject.AddComponent<Outline>();
            outline.effectDistance = new Vector2(2, -2);
        }


        public virtual void SetPlayerPlace()
        {

            // Only adds the outline to the round text; sizes from the prefab stay as they are.
            var outline = roundtext.gameObject.AddComponent<Outline>();
            outline.effectDistance = new Vector2(2, -2);
        }

        public string Key { get; private set; }

        public void Stop()
        {
            // Leaves the object and UI in place and only suppresses further counting and effects.
            this.Actived = false;
        }

        /// <summary>
        /// 全局初始化
        /// </summary>
        /// <param name="target"></param>
        public virtual void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
        {
            // The base ignores tag; the healing, block and thorns buffs read it as their amount.
            // Target must be set before BaseInit, because every later hook dispatches on
            // Target.MainType.
            this.BlockList = blocklist;
            Target = target;
            BaseInit(round);
        }

        protected abstract void PlayerBegin();

        protected abstract void EnemyBegin();

        protected abstract void OtherBegin();

        protected abstract bool PlayerCheckActive();

        protected abstract bool EnemyCheckActive();

        protected abstract bool OtherCheckActive();

        protected abstract void PlayerActive();

        protected abstract void EnemyActive();

        protected abstract void OtherActive();

        protected abstract void PlayerOver();

        protected abstract void EnemyOver();

        protected abstract void OtherOver();

        public abstract void LinkActive(BaseBlock ActiveSource);

        public abstract int GetTag();

        public abstract string PlayerDesc();

        public abstract string EnemyDesc();

        public abstract string OtherDesc();

        /// <summary>
        /// Merges same into this buff. The base only restarts the count at ActiveRound and returns
        /// true; the poison, healing, block and thorns overrides return false.
        /// </summary>
        public virtual bool AddSame(BuffBase same)
        {
            this.CurrentRound = this.ActiveRound;
            return true;
        }

        /// <summary>
        /// Buff开始
        /// </summary>
        /// <returns>持续时间</returns>
        public float BuffStart(float delay = 0)
        {
            // Runs the begin hook and hands delay back unchanged, so starting a buff adds no time
            // for the caller.
            Begin();
            return delay;
        }

        /// <summary>
        /// Buff开始生效
        /// </summary>
        /// <param name="delay">延迟开始</param>
        /// <returns>持续时间</returns>
        public float BuffActive(float delay = 0)
        {
            if (!Actived)
            {
                return 0f;
            }

            // A buff already ended by Over or WaitOver is removed on its next round step, OverTime
            // seconds later.
            if (IsWaitOver)
            {
                DestorySelf();
                return PrepareTime + OverTime + delay;
            }
            if (!Forever)
                CurrentRound--;

            float totaltime = delay;

            // Both values are read after the decrement. A buff entering with 1 round therefore
            // triggers, if its check allows, and expires in the same call.
            var willActive = CheckActive();
            var expiring = this.CurrentRound <= 0;
            var originscale = this.transform.localScale.x;
            if (willActive)
            {
                // The icon grows to 1.2 times its x scale over PrepareTime after delay, the effect
                // runs at the peak, and the icon shrinks back. An expiring buff then ends with
                // delay -PrepareTime, so its shrink starts one PrepareTime later instead of two.
                LeanTween.scale(this.gameObject, new Vector3(originscale * 1.2f, originscale * 1.2f, 1), PrepareTime)
                    .setOnComplete(() =>
                    {
                        Active();
                        LeanTween.scale(this.gameObject, new Vector3(originscale, originscale), PrepareTime);
                        if (expiring)
                            BuffOver(-PrepareTime);
                    })
                    .setDelay(delay);


            }

            // On expiry a pending trigger runs first and ends the buff after it; otherwise it ends now.
            if (this.CurrentRound <= 0)
            {//过期
                roundtext.text = "0";
                if (!willActive)
                    BuffOver(delay);
                // Example with PrepareTime 0.15, OverTime 0.5 and delay 0: an expiring buff
                // reports 0.65. A running buff that triggers reports 0.15 plus ActiveTime, and one
                // that does not trigger reports 0.
                return PrepareTime + OverTime + delay;
            }
            else
            {
                roundtext.text = this.CurrentRound.ToString();
                if (willActive)
                    return PrepareTime + ActiveTime + delay;
            }
            return 0f;

        }

        public void BuffClear()
        {
            // Buffs flagged UnCleanse ignore clearing. Others run Over, wait twice PrepareTime,
            // shrink over PrepareTime and are destroyed OverTime later. An exception is only
            // logged, so a failing Over hook skips the shrink without reaching the caller.
            if (UnCleanse)
            {
                return;
            }
            try
            {
                Over();

                LeanTween.scale(this.gameObject, Vector2.zero, PrepareTime)
                    .setOnComplete(() => { GameObject.Destroy(this.gameObject, OverTime); })
                    .setDelay(PrepareTime * 2f);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message + ":" + e.StackTrace);
            }


        }

        /// <summary>
        /// 等待结束
        /// </summary>
        public void WaitOver()
        {
            // Ends the effect at once and shrinks the icon, but leaves the object alive. The
            // IsWaitOver flag makes the next BuffActive destroy it and report PrepareTime plus
            // OverTime.
            this.IsWaitOver = true;
            Over();
            LeanTween.scale(this.gameObject, Vector2.zero, PrepareTime)
                .setOnComplete(() =>
                {

                });
        }

        private void DestorySelf()
        {
            GameObject.Destroy(this.gameObject, OverTime);
        }

        private void BuffOver(float delay)
        {
            Over();

            // Example: with delay 0 and PrepareTime 0.15, the shrink starts at 0.3 seconds and the
            // object is destroyed OverTime after the shrink ends.
            LeanTween.scale(this.gameObject, Vector2.zero, PrepareTime)
                .setOnComplete(() => { GameObject.Destroy(this.gameObject, OverTime); })
                .setDelay(PrepareTime * 2f + delay);
        }

        private void Begin()
        {
            try
            {
                // A dead enemy gets no begin hook. Any exception is logged with its message only
                // and swallowed, so BuffStart still returns.
                if (Target.MainType == BlockType.Player)
                {
                    PlayerBegin();

                }
                else if (Target.MainType == BlockType.Enemy)
                {
                    var enemy = Target as EnemyBaseBlock;
                    if (!enemy.Dead)
                        EnemyBegin();
                }
                else
                {
                    OtherBegin();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

        }

        private bool CheckActive()
        {
            if (Target.MainType == BlockType.Player)
            {

                return PlayerCheckActive();
            }
            else if (Target.MainType == BlockType.Enemy)
            {
                return EnemyCheckActive();
            }
            else
            {
                return OtherCheckActive();
            }

        }

        private void Active()
        {
            // Checked again here because Active runs from a tween callback, PrepareTime after the
            // round step, and Stop may have been called in between.
            if (!Actived)
            {
                return;
            }
            if (Target.MainType == BlockType.Player)
            {
                PlayerActive();

            }
            else if (Target.MainType == BlockType.Enemy)
            {
                EnemyActive();
            }
            else
            {
                OtherActive();
            }
        }

        private void Over()
        {
            // Set first so that the next BuffActive destroys the object, and subclasses that test
            // IsWaitOver do not end the buff a second time.
            IsWaitOver = true;
            if (Target.MainType == BlockType.Player)
            {
                PlayerOver();

            }
            else if (Target.MainType == BlockType.Enemy)
            {
                EnemyOver();
            }
            else
            {
                OtherOver();
            }
        }

        public bool ExplosionBuffSelf()
        {
            // Runs the subclass explosion, plays ExplosionClip through an AudioSource that is
            // added if missing, then ends the buff with no extra delay. The ExplosionBuff result
            // is passed back unchanged.
            bool breakBuff = this.ExplosionBuff();
            var source = GetComponent<AudioSource>();
            if (source == null)
                source = gameObject.AddComponent<AudioSource>();
            AudioHelper.PlayOneShot(source, this.ExplosionClip);

            BuffOver(0);
            return breakBuff;
        }

        /// <summary>
        /// 爆炸特效
        /// </summary>
        /// <returns>返回是否中断</returns>
        protected virtual bool ExplosionBuff()
        {
            return false;
        }

        /// <summary>
        /// 玩家每移动一格
        /// </summary>
        /// <param name="isBreakMove">返回是否强制中断移动</param>
        /// <returns>经过时间</returns>
        public virtual float PlayerMoveActive(out bool isBreakMove)
        {
            // Default for buffs with no per-step effect: no forced break and no time spent.
            isBreakMove = false;
            return 0;

        }

        /// <summary>
        /// Buff类型
        /// </summary>
        public enum BuffType
        {
            /// <summary>
            /// These values pick the border colour in setBorderColor.
            /// </summary>
            Buff = 0,
            Debuff = 1,
            Nature = 2,
        }
    }
}
