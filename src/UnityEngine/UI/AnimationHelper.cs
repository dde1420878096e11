/*
 * Alpha helpers for UI graphics such as Text and Image. The instant Hide and Show set alpha to 0
 * or 1. The timed versions run a LeanTween value tween that writes alpha on each update after an
 * optional delay, keeping RGB.
 */
using UnityEngine;
using UnityEngine.UI;
namespace UnityEngine.UI
{
    public static class AnimationHelper
    {
        public static void Hide(this MaskableGraphic st)
        {
            st.color = new Color(st.color.r, st.color.g, st.color.b, 0);
        }
        public static void Show(this MaskableGraphic st)
        {
            st.color = new Color(st.color.r, st.color.g, st.color.b, 1);
        }
        /// <summary>
        /// The timed Hide always goes from alpha 1 to 0 and takes no target alpha.
        /// </summary>
        public static void Hide(this MaskableGraphic st, float time, float delay = 0)
        {
            LeanTween.value(1, 0, time).setOnUpdate(
                   (float a) =>
                   {
                       st.color = new Color(st.color.r, st.color.g, st.color.b, a);
                   })
                   .setDelay(delay);
        }
        public static void Show(this MaskableGraphic st, float time, float delay = 0, float alpha = 1)
        {
            LeanTween.value(0, alpha, time).setOnUpdate(
                  (float a) =>
                  {
                      st.color = new Color(st.color.r, st.color.g, st.color.b, a);
                  })
                  .setDelay(delay);
        }


    }
}
