using UnityEngine;

namespace Assets.Script.Common
{
    /// <summary>
    /// Geometry shared by the effect scripts.
    /// </summary>
    public static class CalculationHelper
    {
        /// <summary>
        /// Signed angle in degrees, in -180..180, that turns from onto to about normal; positive is
        /// counter-clockwise when looking down normal. Effects pass their transform.right and the
        /// origin-to-target vector with normal (0,0,1), then Rotate by the result to face the target.
        /// </summary>
        public static float AngleSigned(Vector3 from, Vector3 to, Vector3 normal)
        {
            return Mathf.Atan2(Vector3.Dot(normal, Vector3.Cross(from, to)), Vector3.Dot(from, to)) * Mathf.Rad2Deg;
        }
    }
}
