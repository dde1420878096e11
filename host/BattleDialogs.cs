// The host's BattleScene, its panels: the result screen, the config dialog, the stage rewards, the block and buff panels.
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Battle
    {
        /// <summary>The block card of the reward, equipped-blocks and blacksmith screens.</summary>
        static GameObject Slot() => Prefab("Slot", card =>
        {
            var btn = Child(card, "btn", typeof(Button), typeof(Image));
            Set(card.GetComponent<BlockRewardSlotManager>(), "btn", btn.GetComponent<Button>());
            Set(card.GetComponent<BlockRewardSlotManager>(), "btnText", Child(btn, "btnText", typeof(Text)).GetComponent<Text>());
        }, typeof(BlockRewardSlotManager));

        static void Dialogs(GameObject root, GameObject slot, GameObject mask)
        {
            Set(root.GetComponent<BattleManager>(), "Result", Prefab("Result", result =>
            {
                var manager = result.GetComponent<BattleResultManager>();
                Set(manager, "CoinItem", Prefab("CoinItem", item =>
                {
                    Child(item, "scoretiitle", typeof(Text));
                    Child(item, "scorenum", typeof(Text));
                }));
                var btn = Child(result, "btn", typeof(Button));
                Child(btn, "Text", typeof(Text));
                Set(manager, "btn", btn.GetComponent<Button>());
                Set(manager, "btnReward", Prefab("btnReward", typeof(Button), typeof(RewardedAdsButton)).GetComponent<RewardedAdsButton>());
                Set(manager, "btnYomobReward", Prefab("btnYomobReward", yomob => Set(yomob.GetComponent<YomobScript>(), "btn", Child(yomob, "btnYomob", typeof(Button)).GetComponent<Button>()),
                    typeof(YomobScript)).GetComponent<YomobScript>());
            }, typeof(BattleResultManager)).GetComponent<BattleResultManager>());

            // The buff row of the buff panels.
            var buffRow = Prefab("BuffRow", typeof(ShowBuffSlotScript), typeof(Image));

            var events = root.GetComponent<BattleEventManager>();
            Set(events, "WinRewardResultPrefab", Prefab("StageReward", reward => Set(reward.GetComponent<StageRewardManager>(), "SlotPrefab", slot),
                typeof(StageRewardManager)).GetComponent<StageRewardManager>());
            Set(events, "WinRewardResult2Prefab", Prefab("StageReward2", typeof(StageReward2Manager)).GetComponent<StageReward2Manager>());

            var ui = root.GetComponent<BattleUIManager>();
            Set(ui, "showEquipedBlockPrefab", Prefab("ShowEquiped", show =>
            {
                Set(show.GetComponent<ShowEquipedScript>(), "slotprefab", slot);
                Set(show.GetComponent<ShowEquipedScript>(), "Mask", mask);
            }, typeof(ShowEquipedScript), typeof(AudioSource)).GetComponent<ShowEquipedScript>());
            Set(ui, "showBuffPrefab", Prefab("ShowBuff", show =>
            {
                Set(show.GetComponent<ShowBuffScript>(), "BuffPrefab", buffRow);
                Set(show.GetComponent<ShowBuffScript>(), "Mask", mask);
            }, typeof(ShowBuffScript)).GetComponent<ShowBuffScript>());
            Set(ui, "buffShowPrefab", Prefab("BuffShow", show => Set(show.GetComponent<BufShowWithBlockScript>(), "BuffPrefab", buffRow),
                typeof(BufShowWithBlockScript)).GetComponent<BufShowWithBlockScript>());
            Set(ui, "playerinfoPrefab", Prefab("PlayerInfo", info => Set(info.GetComponent<PlayerInfoDialogScript>(), "skillPrefab",
                Prefab("Skill", skill => Child(skill, "Text", typeof(Text)))), typeof(PlayerInfoDialogScript)).GetComponent<PlayerInfoDialogScript>());
            // The scene's button that opens the player's info (its listener is set in the scene, no script adds it).
            Child(root, "btnPlayerInfo", typeof(Button)).GetComponent<Button>().onClick.AddListener(ui.ShowPlayerInfo);
        }
    }
}
