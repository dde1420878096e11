/*
 * Text keys for level effects, numbered from DefaultExpGetNum as 0; the indented members continue
 * the count, so Reborn is 12.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum PlayerLevelEffectText
{
    DefaultExpGetNum,
    ReduceDmgOnShield,
    BlockOnShield,
    CritOnRate,
    ImproveRangeDmg,
    ExtraCoin,
    ObstructOnShield,
    HealOnShield,
    RareLimit,
    EpicLimit,
    CleanseOnHeal,
    ResistDebuff,
        Reborn,
        DodgeOnRange,
        ImproveDmgToElite,
        ImproveDmgToBoss,
}
}
