using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Effect.SubEffect
{
    /// <summary>
    /// A side effect carried by an activation next to its main effect (leech, coin steal, nova,
    /// dissipate). The caller instantiates it, calls Init, sets Param, calls Run and then
    /// DestorySelf at once, so the object outlives DestorySelf by its own timing.
    /// </summary>
    public abstract class BaseSubEffect : MonoBehaviour
    {
        /// <summary>
        /// When Run is called: Active as the block is linked, InCombat during a strike, Normal
        /// outside both.
        /// </summary>
        public enum RunMode
        {
            Active,
            InCombat,
            Normal
        }

        [SerializeField]
        private string id;
        /// <summary>
        /// Sub-effects with the same ID are merged into one when activations are added.
        /// </summary>
        public string ID
        {
            get { return id; }
        }

        [SerializeField]
        private float prepareTime;
        public float PrepareTime
        {
            get { return prepareTime; }
        }

        [SerializeField]
        private float effectTime;
        public float EffectTime
        {
            get { return effectTime; }
        }

        [SerializeField]
        private float afterTime;
        /// <summary>
        /// The strike waits RunDelay plus the three times for its slowest sub-effect.
        /// </summary>
        public float AfterTime
        {
            get { return afterTime; }
        }

        public BaseBlock Origin { get; private set; }

        public BaseBlock Target { get; private set; }

        protected List<BaseBlock> Blocks { get; private set; }

        /// <summary>
        /// Parameter from the activation model; each sub-effect reads it its own way.
        /// </summary>
        public int Param { get; set; }

        private AudioSource audioSource;
        /// <summary>
        /// The sub-effect's own AudioSource, added on first use when the object has none.
        /// </summary>
        protected AudioSource Audio => audioSource != null ? audioSource : audioSource = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();

        public virtual void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
        {
            Origin = origin;
            Target = target;
            Blocks = blocks;
        }

        public abstract void Run(RunMode runMode);

        /// <summary>
        /// Called right after Run, so the object stays for PrepareTime, EffectTime and AfterTime
        /// to let what Run started finish.
        /// </summary>
        public void DestorySelf()
        {
            Destroy(gameObject, PrepareTime + EffectTime + AfterTime);
        }
    }
}
