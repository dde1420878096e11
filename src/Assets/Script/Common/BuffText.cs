/*
 * Keys for buff description text, numbered from BlockBuffDesc as 0 in declaration order;
 * indentation and blank lines have no effect on the values.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum BuffText {
    BlockBuffDesc,
    BlockBuffDesc1,
    BurnBuffDesc,
        BurnBuffDesc_O,
    CleansingBuffDesc,
    FuryBuffDesc,
    HealingBuffDesc,
    ObstructBuffDesc,
    ObstructBuffDesc1,
    StunBuffDesc,
    
        BeePoisonBuffDesc,
        BeePoisonBuffDesc_0,

        FatigueBuffDesc,
        FatigueBuffDesc1,

        UnhealBuffDesc,
        UnhealBuffDesc_0,

        RafflesiaAimBuffDesc,
        RafflesiaAimBuffDesc_0,

        ThornsBuffDesc,

        FullPrepareBuffDesc,

        DelayHealBuffDesc,
        HealingBuffDesc_0,

        WolfFightBackDesc,
        WolfGazeBuffDesc,

        GhostShiftBuffDesc,

        FrozenBuffDesc,
        FrozenBuffDesc_0,

        FrostShieldBuffDesc,

        DragonFlameClawDesc,

        /// <summary>
        /// New keys belong after FireShieldBuffDesc so that every existing number stays the same.
        /// </summary>
        FireShieldBuffDesc,
}
}
