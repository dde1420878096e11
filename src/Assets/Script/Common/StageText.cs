/*
 * Stage keys with None as 0, the default for an unset field.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum StageText {
    None,
    CurseCave,
    ToxicLair,
    AbandonMine,
    LearnLand,
}
}
