using UnityEngine;

namespace Assets.Script.Effect.WoundEffect
{
    /// <summary>
    /// The mark shown on a block that is hit. Users instantiate it, then call Init, Effect and
    /// DestorySelf in that order, right away.
    /// </summary>
    public abstract class BaseWoundEffect : MonoBehaviour
    {
        [SerializeField]
        private float effectTime;
        /// <summary>
        /// How long the mark shows; by default it is removed this long after DestorySelf.
        /// </summary>
        public float EffectTime
        {
            get { return effectTime; }
        }

        public BaseBlock Origin { get; private set; }

        public BaseBlock Target { get; private set; }

        public virtual void Init(BaseBlock origin, BaseBlock target)
        {
            Origin = origin;
            Target = target;
        }

        /// <summary>
        /// Plays the mark on Target.
        /// </summary>
        public abstract void Effect();

        /// <summary>
        /// Called just after Effect, so the mark is left to play for EffectTime before it goes.
        /// </summary>
        public virtual void DestorySelf()
        {
            Destroy(gameObject, EffectTime);
        }
    }
}
