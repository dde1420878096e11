// Stand-in for the EZ Camera Shake plug-in: shakes are kept as plain state; the camera does not move.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public float Magnitude, Roughness, fadeInDuration, fadeOutDuration;
        public Vector3 PositionInfluence, RotationInfluence;
        public bool IsFadingOut { get; private set; }
        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            Magnitude = magnitude; Roughness = roughness; fadeInDuration = fadeInTime; fadeOutDuration = fadeOutTime;
        }
        public void StartFadeOut(float fadeOutTime) { fadeOutDuration = fadeOutTime; IsFadingOut = true; }
    }

    public class CameraShaker : MonoBehaviour
    {
        static CameraShaker instance;
        /// <summary>The shaker of the camera; when no camera carries one, a plain object holding one is made.</summary>
        public static CameraShaker Instance
        {
            get
            {
                if (instance == null) instance = new GameObject("CameraShaker").AddComponent<CameraShaker>();
                return instance;
            }
        }
        public readonly List<CameraShakeInstance> ShakeInstances = new List<CameraShakeInstance>();

        void Awake() { instance = this; }

        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime, Vector3 posInfluence, Vector3 rotInfluence)
        {
            var shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, 0) { PositionInfluence = posInfluence, RotationInfluence = rotInfluence };
            ShakeInstances.Add(shake);
            return shake;
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime, Vector3 posInfluence, Vector3 rotInfluence)
        {
            var shake = StartShake(magnitude, roughness, fadeInTime, posInfluence, rotInfluence);
            shake.StartFadeOut(fadeOutTime);
            return shake;
        }
    }
}
