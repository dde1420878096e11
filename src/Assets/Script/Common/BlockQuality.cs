/*
 * Quality tiers numbered 0 to 3 in declaration order, so Normal is the default value 0.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum BlockQuality
{
    Normal,
    Rare,
    Epic,
    Legendary
}
}
