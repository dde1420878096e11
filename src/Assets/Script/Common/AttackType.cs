/*
 * Kinds of attack numbered 0 to 3 by order, with None as 0, the default for an unset field.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum AttackType
{
    None,
    Physical,
    Fire,
    Poison
}
}
