// The host's BattleScene: one object with BattleManager and the eight sibling managers it gets with
// GetComponent, BattleResultManager as its Result prefab, and the prefabs and parts the managers use.
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes;

namespace Host
{
    public static partial class Battle
    {
        public static void Build()
        {
            Music();
            var root = Root("Battle", typeof(BattleManager), typeof(BattleBlockManager), typeof(BattleUIManager), typeof(BattleRoundManager),
                typeof(BattleControllerManager), typeof(BattleCombatManager), typeof(BattleEventManager), typeof(BattleSpeechManager), typeof(PlayerLevelManager));
            var ui = root.GetComponent<BattleUIManager>();
            var config = Child(root, "Config");
            Child(config, "Button", typeof(Button), typeof(Image));
            Set(ui, "Config", config);
            var line = Child(root, "LinkLine", typeof(LineRenderer), typeof(LinkLineScript));
            Child(line, "LineContent", typeof(LineRenderer));
            Set(ui, "LinkLine", line.GetComponent<LinkLineScript>());
            var shows = Child(root, "ActiveShowContainer", typeof(ActiveShowContainerScript)).GetComponent<ActiveShowContainerScript>();
            Set(shows, "ShowPrefab", Prefab("ActiveShow", typeof(ActiveShowScript)));
            Set(ui, "ActiveShowContainer", shows);
            var canvas = Child(root, "uiCanvas", typeof(Canvas));
            Child(canvas, "coinstatus");
            Child(Child(Child(canvas, "status"), "hp"), "hplogo");
            Set(ui, "uiCanvas", canvas.GetComponent<Canvas>());
            Set(ui, "BlockSlotPrefab", Prefab("BlockSlot", slot =>
            {
                Child(Child(slot, "background", typeof(SpriteRenderer)), "showicon", typeof(SpriteRenderer));
                Child(slot, "border", typeof(SpriteRenderer));
            }, typeof(BlockSlotScript)));
            Set(ui, "EnemyWoundShow", Prefab("EnemyWound", typeof(WoundNumScript), typeof(Text)));
            Set(ui, "BlockWoundShow", Prefab("BlockWound", typeof(blockwoundScript), typeof(CanvasGroup), typeof(AudioSource)));
            Set(ui, "ObstructWoundShow", Prefab("ObstructWound", typeof(blockwoundScript), typeof(CanvasGroup), typeof(AudioSource)));
            Set(ui, "dodgeWoundShow", Prefab("DodgeWound", typeof(dodgewoundscript)).GetComponent<dodgewoundscript>());
            Set(ui, "resistWoundShow", Prefab("ResistWound", typeof(ResistWoundScript)).GetComponent<ResistWoundScript>());
            Set(ui, "ShockTextPrefab", Prefab("ShockText", shock => Set(shock.GetComponent<BigEffectTextScript>(), "BigText", Prefab("BigText", text =>
            {
                Child(text, "Text", typeof(Text));
                Child(text, "inps", typeof(ParticleSystem));
                Child(text, "outps", typeof(ParticleSystem));
            })), typeof(BigEffectTextScript), typeof(AudioSource)));
            var mask = Prefab("Mask", typeof(SpriteRenderer));
            Set(ui, "Mask", mask);
            Set(ui, "expShowPrefab", Prefab("ExpShow", show => Child(show, "Text", typeof(Text))));
            Set(ui, "extraCoin", Prefab("ExtraCoin"));
            Set(ui, "healOnShield", Prefab("HealOnShield"));

            var slot = Slot();
            Dialogs(root, slot, mask);
            Events(root, slot, mask);

            var blocks = root.GetComponent<BattleBlockManager>();
            Set(blocks, "RewardChestPrefab", Resources.Load<GameObject>("Prefab/Event/RewardChest")?.GetComponent<EventBaseBlock>());
            Set(blocks, "BonfirePrefab", Resources.Load<GameObject>("Prefab/Event/Bonfire")?.GetComponent<EventBaseBlock>());
            Set(blocks, "BrickPrefab", Resources.Load("Prefab/Event/Brick"));
            Set(root.GetComponent<BattleCombatManager>(), "BuffList",
                Resources.LoadAll("Prefab/Buff").Select(b => ((GameObject)b).GetComponent<BuffBase>()).ToList());
        }
    }
}
