using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.WoundEffect;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Effect.MainEffect
{
    /// <summary>
    /// A strike played from Origin at Target. The caller instantiates it, calls Init and Run, waits
    /// PrepareTime and EffectTime before the damage lands, then AfterTime, and then DestorySelf.
    /// </summary>
    public abstract class BaseEffect : MonoBehaviour
    {
        [SerializeField]
        private float prepareTime;
        /// <summary>
        /// Wind-up before the hit; the caller waits it first.
        /// </summary>
        public float PrepareTime
        {
            get { return prepareTime; }
            set { prepareTime = value; }
        }

        [SerializeField]
        private float effectTime;
        /// <summary>
        /// Time from the end of the wind-up to the moment the damage is dealt.
        /// </summary>
        public float EffectTime
        {
            get { return effectTime; }
            set { effectTime = value; }
        }

        [SerializeField]
        private float afterTime;
        /// <summary>
        /// Wait after the damage before the effect is destroyed and the next strike starts.
        /// </summary>
        public float AfterTime
        {
            get { return afterTime; }
            set { afterTime = value; }
        }

        [SerializeField]
        private int priority;
        /// <summary>
        /// When two linked blocks bring effects of the same quality, the higher Priority is kept.
        /// </summary>
        public int Priority
        {
            get { return priority; }
        }

        [SerializeField]
        private GameObject woundPrefab;
        /// <summary>
        /// Prefab carrying a BaseWoundEffect, shown on a block that is hit; may be empty.
        /// </summary>
        protected GameObject WoundPrefab
        {
            get { return woundPrefab; }
        }

        /// <summary>
        /// The wound shown by the last RunWound.
        /// </summary>
        protected BaseWoundEffect WoundEffect { get; set; }

        public BaseBlock Origin { get; private set; }

        public BaseBlock Target { get; private set; }

        protected List<BaseBlock> Blocks { get; private set; }

        /// <summary>
        /// The origin's battle manager after Init, unless SetBattleManager gives another.
        /// </summary>
        protected BattleManager Battle_Manager { get; private set; }

        /// <summary>
        /// Effect parameter from the activation model; each effect reads it its own way.
        /// </summary>
        public int Param { get; set; }

        /// <summary>
        /// Damage of the strike this effect plays.
        /// </summary>
        public int CurrentDamageInCombat { get; set; }

        private AudioSource audioSource;
        /// <summary>
        /// The effect's own AudioSource, added on first use when the object has none.
        /// </summary>
        protected AudioSource Audio => audioSource != null ? audioSource : audioSource = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();

        /// <summary>
        /// Rest position of each sprite moved by meleeCast, taken on its first swing so repeated
        /// swings return to the same place.
        /// </summary>
        private Dictionary<Transform, Vector3> meleeRest = new Dictionary<Transform, Vector3>();

        /// <summary>
        /// How far, in the block's local units, meleeCast swings toward the target.
        /// </summary>
        private const float meleeReach = 0.5f;

        public virtual void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
        {
            Origin = origin;
            Target = target;
            Blocks = blocks;
            if (origin != null)
            {
                Battle_Manager = origin.Battle_Manager;
            }
        }

        public void SetBattleManager(BattleManager battleManager)
        {
            Battle_Manager = battleManager;
        }

        /// <summary>
        /// Starts the visuals. AcceptEffect false means the target avoids the hit, shown as resultType.
        /// </summary>
        public abstract void Run(bool AcceptEffect, WoundResultType resultType);

        /// <summary>
        /// Called right after the damage is dealt, with its result.
        /// </summary>
        public virtual void AfterAttack(DirectWoundResult result)
        {
        }

        /// <summary>
        /// Called after AfterTime, just before DestorySelf.
        /// </summary>
        public virtual void AfterRun(DirectWoundResult result)
        {
        }

        public void DestorySelf()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Shows the wound on Target: an instance of WoundPrefab is placed, played and left to remove
        /// itself. Visual only; the caller deals the damage. Does nothing without a wound prefab.
        /// </summary>
        protected void RunWound()
        {
            if (WoundPrefab == null || Target == null)
            {
                return;
            }
            WoundEffect = Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
            if (WoundEffect == null)
            {
                return;
            }
            WoundEffect.Init(Origin, Target);
            WoundEffect.Effect();
            WoundEffect.DestorySelf();
        }

        protected float AngleSigned(Vector3 from, Vector3 to, Vector3 normal)
        {
            return CalculationHelper.AngleSigned(from, to, normal);
        }

        /// <summary>
        /// The swing of a close strike: the origin's sprite and background, leaned back by
        /// ReadyAttack, lunge toward the target and reach it as PrepareTime ends, then come back in
        /// half that time. FinishAttack later returns them to the block.
        /// </summary>
        protected void meleeCast()
        {
            if (Origin == null || Target == null)
            {
                return;
            }
            Vector3 dir = (Target.transform.position - Origin.transform.position).normalized;
            if (Origin.ShowObjectSprite != null)
            {
                swing(Origin.ShowObjectSprite.transform, dir);
            }
            if (Origin.BackComponent != null)
            {
                swing(Origin.BackComponent.transform, dir);
            }
        }

        private void swing(Transform part, Vector3 dir)
        {
            if (!meleeRest.ContainsKey(part))
            {
                meleeRest[part] = part.localPosition;
            }
            Vector3 rest = meleeRest[part];
            LeanTween.moveLocal(part.gameObject, rest + dir * meleeReach, PrepareTime).setEaseInQuad().setOnComplete(() =>
            {
                if (part != null)
                {
                    LeanTween.moveLocal(part.gameObject, rest, PrepareTime / 2);
                }
            });
        }
    }
}
