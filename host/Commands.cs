// The host's commands: what a player's taps and touches do on a phone, and what they see.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        /// <summary>Simulated seconds run after each command.</summary>
        public const float Settle = 5f;

        public static string Do(string line)
        {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string result;
            switch (parts[0])
            {
                case "click": result = Click(parts.ElementAtOrDefault(1), parts.Length > 2 ? int.Parse(parts[2]) : 1); break;
                case "link": result = Link(parts.Skip(1).Select(Cell).ToArray()); break;
                case "wait": Engine.Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); result = ""; break;
                case "show": result = Show(); break;
                default: return "unknown command: " + parts[0] + "\n";
            }
            Engine.Run(Settle);
            return result;
        }

        static Vector2Int Cell(string s)
        {
            var xy = s.Split(',');
            return new Vector2Int(int.Parse(xy[0]), int.Parse(xy[1]));
        }

        /// <summary>Clicks the nth (from 1) shown, enabled, interactable button (or flips the first toggle) by its object's name.</summary>
        public static string Click(string name, int n = 1)
        {
            var shown = Engine.Live().Where(g => Shown(g) && g.name == name).ToList();
            var button = shown.Select(g => g.GetComponent<Button>()).Where(b => b != null && b.enabled && b.interactable).ElementAtOrDefault(n - 1);
            var toggle = shown.Select(g => g.GetComponent<Toggle>()).FirstOrDefault(t => t != null && t.enabled && t.interactable);
            if (button != null) button.onClick.Invoke();
            else if (toggle != null) toggle.isOn = !toggle.isOn;
            else return "no button " + name + "\n";
            return "";
        }

        /// <summary>Active and not scaled flat (the code hides objects by scaling them to zero).</summary>
        static bool Shown(GameObject g)
        {
            if (!g.activeInHierarchy) return false;
            for (var t = g.transform; t != null; t = t.parent)
                if (t.localScale.x == 0 || t.localScale.y == 0) return false;
            return true;
        }

        /// <summary>A touch that goes down on the first cell, moves over the others, and lifts.</summary>
        public static string Link(params Vector2Int[] cells)
        {
            var board = Find<BattleBlockManager>();
            if (board == null) return "no board\n";
            var points = cells.Select(c => board.Blocks.FirstOrDefault(b => b != null && b.BattlePosX == c.x && b.BattlePosY == c.y)).ToList();
            if (points.Any(p => p == null)) return "no block at a cell\n";
            var phase = TouchPhase.Began;
            foreach (var block in points)
            {
                var screen = Camera.main.WorldToScreenPoint(ControllerOf(block).position);
                // The first cell is held a little over a second: on a block that starts no link,
                // that is the hold that opens its info.
                Touch(phase, screen, phase == TouchPhase.Began ? 72 : 3);
                phase = TouchPhase.Moved;
            }
            Touch(TouchPhase.Ended, Input.mousePosition, 1);
            Input.Touches.Clear();
            return "";
        }

        static Transform ControllerOf(BaseBlock block) =>
            Engine.Live().Select(g => g.GetComponent<BattleControllerScript>()).First(c => c != null && c.Parent == block).transform;

        static void Touch(TouchPhase phase, Vector3 position, int frames)
        {
            Input.Touches.Clear();
            Input.Touches.Add(new UnityEngine.Touch { phase = phase, position = position });
            Input.mousePosition = position;
            for (var i = 0; i < frames; i++) Engine.Step();
        }

        static T Find<T>() where T : Component =>
            Engine.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + Engine.CurrentScene);
            var live = Engine.Live().Where(Shown).ToList();
            var buttons = live.Where(g => g.GetComponent<Button>() != null).Select(g => g.name);
            sb.AppendLine("buttons: " + string.Join(", ", buttons));
            var toggles = live.Select(g => g.GetComponent<Toggle>()).Where(t => t != null).Select(t => t.name + (t.isOn ? " on" : " off"));
            if (toggles.Any()) sb.AppendLine("toggles: " + string.Join(", ", toggles));
            foreach (var label in GUILayout.Drawn.Where(l => l.Length > 0)) sb.AppendLine("  gui: " + label.Replace("\n", " | "));
            foreach (var audio in live.Select(g => g.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying && a.clip != null))
                sb.AppendLine($"  playing: {audio.name}: {audio.clip.name}{(audio.loop ? " (loop)" : "")}");
            foreach (var text in live.Select(g => g.GetComponent<Text>()).Where(t => t != null && !string.IsNullOrEmpty(t.text)))
                sb.AppendLine($"  {text.name}: {text.text.Replace("\n", " | ")}");
            var board = Find<BattleBlockManager>();
            var player = GameManager.Instance.PlayerInfo;
            if (board != null && board.Blocks != null && player != null)
            {
                sb.AppendLine($"player: hp {player.CurrentHp}/{player.HpMax} shield {player.CurrentShield}/{player.ShieldMax} coin {player.Coin} lv {player.LvStatus?.Lv} exp {player.LvStatus?.Exp}");
                foreach (var b in board.Blocks.Where(b => b != null).OrderBy(b => b.BattlePosY).ThenBy(b => b.BattlePosX))
                    sb.AppendLine($"  ({b.BattlePosX},{b.BattlePosY}) {b.GetType().Name}{Status(b)}");
            }
            return sb.ToString();
        }

        static string Status(BaseBlock b) => b is EnemyBaseBlock e ? $" hp {e.HpCurrent}/{e.HpMax} shield {e.ShieldCurrent} dmg {e.Damage}" : "";
    }
}
