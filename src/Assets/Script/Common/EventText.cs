/*
 * Event kinds, and text keys for them in the same order after None, each R_ name followed by its
 * Desc.
 */
using UnityEngine;

namespace Assets.Script.Common {
    /// <summary>
    /// UnityEngine also defines an EventType; inside this namespace the name resolves to this enum,
    /// but a file importing both namespaces must qualify it.
    /// </summary>
    public enum EventType {
    None,
    BlockReward,
    Bonfire,
    Brick,
    Blacksmith,
    WishingFountain,
    TrainningDummy
}
public enum EventText {
    R_RewardChest,
    R_RewardChestDesc,
    
    R_Bonfire,
    R_BonfireDesc,
    
    R_Brick,
    R_BrickDesc,
    
    R_Blacksmith,
    R_BlacksmithDesc,

    R_WishingFountain,
    R_WishingFountainDesc,
    
    R_TrainingDummy,
    R_TrainingDummyDesc,
    }
}
