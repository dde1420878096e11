// Stand-in for the EZ Camera Shake plug-in: plain; the camera does not move.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public void StartFadeOut(float fadeOutTime) { }
    }

    public class CameraShaker : MonoBehaviour
    {
        static CameraShaker instance;
        /// <summary>The shaker of the camera; when no camera carries one, a plain object holding one is made.</summary>
        public static CameraShaker Instance => instance != null ? instance : instance = new GameObject("CameraShaker").AddComponent<CameraShaker>();

        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime, Vector3 posInfluence, Vector3 rotInfluence) => new CameraShakeInstance();

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime, Vector3 posInfluence, Vector3 rotInfluence) => new CameraShakeInstance();
    }
}
