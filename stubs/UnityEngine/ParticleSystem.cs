// Stand-in for Unity's ParticleSystem: plain state, no particles. The modules are struct handles that write
// through to their system, as in Unity (`var main = ps.main; main.startSize = 1f;` changes ps).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        MinMaxCurve startSize = 1, startLifetime = 5, rateOverTime = 10;
        MinMaxGradient startColor = Color.white;
        bool loop = true;
        float duration = 5, shapeAngle = 25, shapeRadius = 1;
        List<Burst> bursts = new List<Burst>();

        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and Stop only set the flag, so nothing is emitted and child systems are left alone.
        /// Unity's Play and Stop also act on child systems by default.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);

        public struct MainModule
        {
            readonly ParticleSystem s;
            internal MainModule(ParticleSystem s) { this.s = s; }
            public MinMaxCurve startSize { get => s.startSize; set => s.startSize = value; }
            public MinMaxCurve startLifetime { get => s.startLifetime; set => s.startLifetime = value; }
            public MinMaxGradient startColor { get => s.startColor; set => s.startColor = value; }
            public bool loop { get => s.loop; set => s.loop = value; }
            public float duration { get => s.duration; set => s.duration = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem s;
            internal EmissionModule(ParticleSystem s) { this.s = s; }
            public MinMaxCurve rateOverTime { get => s.rateOverTime; set => s.rateOverTime = value; }
            public Burst GetBurst(int index) => index < s.bursts.Count ? s.bursts[index] : new Burst();
            public void SetBurst(int index, Burst burst)
            {
                while (s.bursts.Count <= index) s.bursts.Add(new Burst());
                s.bursts[index] = burst;
            }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem s;
            internal ShapeModule(ParticleSystem s) { this.s = s; }
            public float angle { get => s.shapeAngle; set => s.shapeAngle = value; }
            public float radius { get => s.shapeRadius; set => s.shapeRadius = value; }
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
            public float constant { get => constantMax; set => constantMin = constantMax = value; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct Burst
        {
            public float time;
            public MinMaxCurve count;
            public Burst(float time, MinMaxCurve count) { this.time = time; this.count = count; }
        }
    }
}
