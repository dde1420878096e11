/*
 * Five building kinds numbered 0 to 4 and marked Serializable, listed in the same order as the
 * building groups in BuildingText.
 */
using System;
using UnityEngine;

namespace Assets.Script.Common {
[Serializable]
public enum BuildingType
{
        WoodHouse,
        Bonfire,
        Blacksmith,
        WishFountion,
        TrainingDummy
}

}
