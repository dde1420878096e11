/*
 * Enemy ranks numbered 0 to 2, with Normal as the default value.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum EnemyQuality {
    Normal,
    Elite,
    Boss
}
}
