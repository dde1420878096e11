/*
 * Speech keys in groups of two or three numbered variants, counted from LittlePain1 as 0, so Pain1
 * is 3 and Kill1 is 11.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum PlayerSpeechText
{
    LittlePain1,
    LittlePain2,
    LittlePain3,

    Pain1,
    Pain2,
    Pain3,

    AlmostDead1,
    AlmostDead2,
    AlmostDead3,

    FullHp1,
    FullHp2,

    Kill1,
    Kill2,
    Kill3,

    KillOnDanger1,
    KillOnDanger2,

    EliteShow1,
    EliteShow2,

    BossShow1,
    BossShow2
}
}
