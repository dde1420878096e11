/*
 * Fixed integer values 0 through 7 name each prefix, so reordering members or adding new ones
 * leaves existing numbers unchanged.
 */
using Assets.Script.Common;
using UnityEngine;

/// <summary>
/// 额外增加一些攻击次数
/// </summary>
 
namespace Assets.Script.Buff {
public enum Prefix
{
    DoubleAttack = 0,    
    DoubleAttackPlus = 1,
    FireNova = 2,
    TwoTimesAttack = 3,
    ThreeTimesAttack = 4,
    TwoTimesWithBurn = 5,
    FatAttack = 6, //沉重-武器增加次数并：被武器格挡数量有效
    FatAttackPlus = 7,
}
}
