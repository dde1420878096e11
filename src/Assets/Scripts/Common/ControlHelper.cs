/*
 * Turns Unity's legacy Input state into per-frame yes/no checks that look only at the first touch
 * (index 0) and at the right mouse button.
 */
using UnityEngine;

namespace Assets.Scripts.Common
{
    public static class ControlHelper
    {
        /// <summary>
        /// Needs at least one active touch, because GetTouch(0) has no touch to return otherwise;
        /// the 2D screen position widens to a Vector3 with z = 0.
        /// </summary>
        public static Vector3 TouchPosition()
        {
            return Input.GetTouch(0).position;
        }

        /// <summary>
        /// 鼠标/手指放开
        /// </summary>
        public static bool TouchUp()
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool TouchHold()
        {
            if (Input.touchCount <= 0)
            {
                return false;
            }
            // Began counts as held, so on a touch's first frame both TouchDown and TouchHold are
            // true. A Canceled touch makes neither TouchHold nor TouchUp true.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 鼠标/手指按下
        /// </summary>
        public static bool TouchDown()
        {
            if (Input.touchCount <= 0)
            {
                return false;
            }
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 右键按下
        /// </summary>
        public static bool RightClick()
        {
            // Mouse button 1 is the right button; this is true only on the frame it goes down.
            if (Input.GetMouseButtonDown(1))
            {
                return true;
            }
            return false;
        }

    }
}
