/*
 * Two effect keys, NormalAttack1 as 0 and NormalAttack2 as 1.
 */
using UnityEngine;

namespace Assets.Script.Effect.MainEffect {
    public enum EffectType
    {
        NormalAttack1,
        NormalAttack2,
    }
}
