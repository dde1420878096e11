/*
 * Text keys per building: each building name member is followed by its level members, WoodHouse
 * with Lv1 to Lv9, Bonfire with Lv1 to Lv6, and the other three with Lv1 to Lv5. Values run on
 * without gaps, so Bonfire is 10 and BonfireLv3 is 13.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum BuildingText {
        WoodHouse,
        WoodHouseLv1,
        WoodHouseLv2,
        WoodHouseLv3,
        WoodHouseLv4,
        WoodHouseLv5,
        WoodHouseLv6,
        WoodHouseLv7,
        WoodHouseLv8,
        WoodHouseLv9,

        Bonfire,
        BonfireLv1,
        BonfireLv2,
        BonfireLv3,
        BonfireLv4,
        BonfireLv5,
        BonfireLv6,

        Blacksmith,
        BlacksmithLv1,
        BlacksmithLv2,
        BlacksmithLv3,
        BlacksmithLv4,
        BlacksmithLv5,

        WishFountion,
        WishFountionLv1,
        WishFountionLv2,
        WishFountionLv3,
        WishFountionLv4,
        WishFountionLv5,

        TrainingDummy,
        TrainingDummyLv1,
        TrainingDummyLv2,
        TrainingDummyLv3,
        TrainingDummyLv4,
        TrainingDummyLv5,
    }
}
