// The host's BattleScene, its event dialogs: reward chest, bonfire, blacksmith, wishing fountain, training dummy.
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Battle
    {
        static void Events(GameObject root, GameObject slot, GameObject mask)
        {
            var events = root.GetComponent<BattleEventManager>();
            Set(events, "Mask", mask);
            Set(events, "Mask2", mask);
            Set(events, "RewardDialogPrefab", Prefab("RewardDialog", d => Set(d.GetComponent<BlockRewardManager>(), "SlotPrefab", slot), typeof(BlockRewardManager)));
            Set(events, "BonfireDialogPrefab", Prefab("BonfireDialog", typeof(BonfireEventManager)));
            var detail = Prefab("UpgradeDetail", d => Set(d.GetComponent<BlacksmithDetailManager>(), "slotprefab", slot), typeof(BlacksmithDetailManager));
            Set(events, "UpgradeDialogPrefab", Prefab("UpgradeDialog", d =>
            {
                Set(d.GetComponent<BlacksmithEventManager>(), "slotprefab", slot);
                Set(d.GetComponent<BlacksmithEventManager>(), "detailPrefab", detail);
            }, typeof(AudioSource), typeof(BlacksmithEventManager)));
            Set(events, "TrainingDummyDialogPrefab", Prefab("TrainingDummyDialog", typeof(TrainingDummyEventManager)));
            Set(events, "WishingFountionDialogPrefab", Prefab("WishingFountionDialog", typeof(WishingFountionEventManager)));
        }
    }
}
