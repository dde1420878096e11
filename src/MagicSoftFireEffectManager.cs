using Assets.Script.Common;
using UnityEngine;

/// <summary>
/// A soft magic fireball that flies in a straight line and removes itself on arrival. Damage is
/// the caller's job, timed to the same flight time.
/// </summary>
public class MagicSoftFireEffectManager : MonoBehaviour
{
    /// <summary>
    /// Flies from from to to in time seconds, facing the way it goes. With hasToWait it first
    /// holds at from for another time seconds, so it arrives after twice the time.
    /// </summary>
    public void Init(Vector3 from, Vector3 to, float time, bool hasToWait)
    {
        transform.position = from;
        transform.Rotate(new Vector3(0, 0, 1), CalculationHelper.AngleSigned(transform.right, to - from, new Vector3(0, 0, 1)));
        LeanTween.move(gameObject, to, time).setDelay(hasToWait ? time : 0).setOnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
