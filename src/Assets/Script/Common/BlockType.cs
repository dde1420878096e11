/*
 * Block categories, numbered from Player as 0 in declaration order.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum BlockType {
    Player,
    Friend,
    Attack,
    Defense,
    Potion,
    Coin,
    Enemy,
    Skill,
    Event,
    None,
    Everything,
    EnemyOnly,
}
}
