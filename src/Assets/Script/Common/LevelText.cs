/*
 * Names start at 0 and contents at 100, so Lv1Name is 1 and Lv1Content is 101.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum LevelText  {
    Lv0Name,
    Lv1Name,
    Lv0Content=100,
    Lv1Content
    }
}
