/*
 * A single member, CurseForce, which is also the default value 0.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum ForceType
{
    CurseForce
}
}
