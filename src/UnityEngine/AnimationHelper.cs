/*
 * Extension helpers on Unity types. They provide LeanTween-driven alpha fades for SpriteRenderer,
 * random offsets, aiming and shaking for transforms and game objects, and one-shot audio on an
 * AudioSource that is found or added. Each fade callback rebuilds the colour from the current RGB
 * and replaces only alpha, so tint changes made during a fade are kept. Tweens start after the
 * given delay and are not returned to the caller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace UnityEngine
{

    public static class AnimationHelper
    {
        public static void Hide(this SpriteRenderer st)
        {
            st.color = new Color(st.color.r, st.color.g, st.color.b, 0);
        }

        /// <summary>
        /// The tween starts at alpha 1 whatever the sprite's current alpha. ChangeAlpha lets the
        /// caller choose the start.
        /// </summary>
        public static void Hide(this SpriteRenderer st, float time, float delay = 0, float alpha = 0)
        {
            LeanTween.value(1, alpha, time).setOnUpdate(
                   (float a) =>
                   {
                       st.color = new Color(st.color.r, st.color.g, st.color.b, a);
                   })
                   .setDelay(delay);
        }
        public static void Show(this SpriteRenderer st, float time, float delay = 0, float alpha = 1)
        {
            LeanTween.value(0, alpha, time).setOnUpdate(
                  (float a) =>
                  {
                      st.color = new Color(st.color.r, st.color.g, st.color.b, a);
                  })
                  .setDelay(delay);
        }

        public static void ChangeAlpha(this SpriteRenderer st, float time, float delay, float startAlpha, float targetAlpha)
        {
            LeanTween.value(startAlpha, targetAlpha, time).setOnUpdate(
                   (float a) =>
                   {
                       st.color = new Color(st.color.r, st.color.g, st.color.b, a);
                   })
                   .setDelay(delay);
        }

    }

}
namespace UnityEngine
{
    public static class TransformHelper
    {

        public static Vector3 Shift(this Vector3 vt, float xshift, float yshift)
        {
            // Each of x and y moves by a uniform random amount in the range -shift to shift, and z
            // is unchanged. For example, (0,0) with shifts 1 and 0.5 can give (0.7,-0.2).
            var result = new Vector3(vt.x + UnityEngine.Random.Range(-xshift, xshift), vt.y + UnityEngine.Random.Range(-yshift, yshift), vt.z);
            return result;
        }
        public static void Aim(this Transform transform, GameObject target)
        {
            Aim(transform, target.transform.position);
        }
        /// <summary>
        /// Turns the transform about z by the signed angle from its right vector to the target, so
        /// for a flat 2D object its +x axis ends up facing the target. The turn adds to the current
        /// rotation.
        /// </summary>
        public static void Aim(this Transform transform, Vector3 targetPos)
        {
            Vector3 vectorToTarget = targetPos - transform.position;
            transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, vectorToTarget, new Vector3(0, 0, 1)));//顶点到顶点的夹角，平面的法向量，平面的前方向
        }

        /// <summary>
        /// Makes the same turn, but measures the direction from originPos instead of the
        /// transform's own position.
        /// </summary>
        public static void Aim(this Transform transform, Vector3 originPos, Vector3 targetPos)
        {
            Vector3 vectorToTarget = targetPos - originPos;
            transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, vectorToTarget, new Vector3(0, 0, 1)));//顶点到顶点的夹角，平面的法向量，平面的前方向
        }

        /// <summary>
        /// Atan2 of the cross product's component along n and the dot product gives a signed angle
        /// from -180 to 180 degrees, positive counter-clockwise about n. For example, v1 = right,
        /// v2 = up and n = z gives atan2(1,0) = 90.
        /// </summary>
        static float AngleSigned(Vector3 v1, Vector3 v2, Vector3 n)
        {
            return Mathf.Atan2(
                Vector3.Dot(n, Vector3.Cross(v1, v2)),
                Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;//由向量求夹角的公式
        }


        public static void Shake(this GameObject gameobject, float shakedistance, float shakePeriodTime, int shakeTimes)
        {
            // Tweens local x toward its current value plus shakedistance on the easeShake curve,
            // restarting from the start on each of shakeTimes repeats.
            LeanTween.moveLocalX(gameobject, gameobject.transform.localPosition.x + shakedistance, shakePeriodTime).setEase(LeanTweenType.easeShake).setLoopClamp().setRepeat(shakeTimes);
        }
    }
}
namespace UnityEngine
{
    public static class GameObjectAudioHelper
    {
        /// <summary>
        /// Adds an AudioSource when the object has none, so the first call changes the object's
        /// components.
        /// </summary>
        public static void PlayClipOneShot(this MonoBehaviour gj, AudioClip clip)
        {
            AudioSource audio = gj.GetComponent<AudioSource>();
            if (audio == null)
            {
                audio = gj.gameObject.AddComponent<AudioSource>();
            }
            Assets.Script.Common.AudioHelper.PlayOneShot(audio, clip);
        }

        /// <summary>
        /// Does nothing if the object has no AudioSource; stopping never creates one.
        /// </summary>
        public static void StopClipShot(this MonoBehaviour gj)
        {
            AudioSource audio = gj.GetComponent<AudioSource>();
            if (audio != null)
            {
                audio.Stop();
            }
        }

        public static void StopClipShot(this MonoBehaviour gj, float time)
        {
            AudioSource audio = gj.GetComponent<AudioSource>();
            if (audio != null)
            {
                Assets.Script.Common.AudioHelper.Stop(audio, time);
            }
        }


        public static void PlayClipOneShot(this GameObject gj, AudioClip clip)
        {
            AudioSource audio = gj.GetComponent<AudioSource>();
            if (audio == null)
            {
                audio = gj.gameObject.AddComponent<AudioSource>();
            }
            Assets.Script.Common.AudioHelper.PlayOneShot(audio, clip);
        }

        public static void StopClipShot(this GameObject gj)
        {
            AudioSource audio = gj.GetComponent<AudioSource>();
            if (audio != null)
            {
                audio.Stop();
            }
        }

        public static void StopClipShot(this GameObject gj, float time)
        {
            AudioSource audio = gj.GetComponent<AudioSource>();
            if (audio != null)
            {
                Assets.Script.Common.AudioHelper.Stop(audio, time);
            }
        }
    }
}
