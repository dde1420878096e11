/*
 * Keys for enemy text, each a name followed by its Desc, with no unpaired member. Counting from
 * E_Skull as 0, every name is even and its Desc the next odd value, so E_GiantBee is 14 and
 * E_GiantBeeDesc is 15. Blank lines do not change values, and one added single member would break
 * this even and odd pattern for everything after it.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum EnemyText {
    E_Skull,
    E_SkullDesc,
    E_FireSkull,
    E_FireSkullDesc,
    E_SkullPrince,
    E_SkullPrinceDesc,
    E_DreadSkull,
    E_DreadSkullDesc,
    E_PirateSkull,
    E_PirateSkullDesc,
    E_DaemonSkull,
    E_DaemonSkullDesc,
    E_MageSkull,
    E_MageSkullDesc,

    E_GiantBee,
    E_GiantBeeDesc,
    E_WaspCharger,
    E_WaspChargerDesc,
    E_BumbleBee,
    E_BumbleBeeDesc,

    E_Chompers,
    E_ChompersDesc,
    E_PoisonMushroom,
    E_PoisonMushroomDesc,
    E_RafflesiaSeed,
    E_RafflesiaSeedDesc,
    E_Rafflesia,
    E_RafflesiaDesc,

    E_Rat,
    E_RatDesc,
    E_Bat,
    E_BatDesc,
    E_Wolf,
    E_WolfDesc,
    E_Ghost,
    E_GhostDesc,
    E_RockGolem,
    E_RockGolemDesc,
    E_IceGolem,
    E_IceGolemDesc,
    E_DragonStone,
    E_DragonStoneDesc,
    E_FrostDragon,
    E_FrostDragonDesc,

    E_LearningSkull,
    E_LearningSkullDesc,
    E_FortressGuard,
    E_FortressGuardDesc,
    E_Executioner,
    E_ExecutionerDesc,

    E_Bramble,
    E_BrambleDesc,
    E_SmellyRafflesia,
    E_SmellyRafflesiaDesc,

    E_FireDragon,
    E_FireDragonDesc,
}
}
