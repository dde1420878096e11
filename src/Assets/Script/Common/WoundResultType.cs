/*
 * Wound outcomes numbered 0 to 4, with Normal as the default.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum WoundResultType
{
    Normal,
    Block,
    Obstruct,
    Absorb,
    Dodge
}
}
