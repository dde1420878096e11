using System.Collections.Generic;
using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Main;
using Host;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class EventTests : GameTest
    {
        readonly ITestOutputHelper output;
        public EventTests(ITestOutputHelper output) { this.output = output; }

        static BattleBlockManager Board => Engine.Live().Select(g => g.GetComponent<BattleBlockManager>()).FirstOrDefault(b => b != null);

        /// <summary>A chain from the player over blocks of type T to the first block of type U (breadth first).</summary>
        static string PathTo<T, U>()
        {
            var blocks = Board.Blocks.Where(b => b != null).ToList();
            var start = blocks.First(b => b is PlayerBaseBlock);
            var from = new Dictionary<BaseBlock, BaseBlock> { [start] = null };
            var queue = new Queue<BaseBlock>(new[] { start });
            while (queue.Count > 0)
            {
                var b = queue.Dequeue();
                if (b is U)
                {
                    var cells = new List<string>();
                    for (var x = b; x != null; x = from[x]) cells.Insert(0, x.BattlePosX + "," + x.BattlePosY);
                    return "link " + string.Join(" ", cells);
                }
                if (b != start && !(b is T)) continue;
                foreach (var n in blocks.Where(n => !from.ContainsKey(n) && System.Math.Abs(n.BattlePosX - b.BattlePosX) <= 1 && System.Math.Abs(n.BattlePosY - b.BattlePosY) <= 1 && (n is T || n is U)))
                {
                    from[n] = b;
                    queue.Enqueue(n);
                }
            }
            return null;
        }

        /// <summary>A chain from the player over n adjacent blocks of type T.</summary>
        static string Chain<T>(int n)
        {
            var blocks = Board.Blocks.Where(b => b != null).ToList();
            var path = new List<BaseBlock> { blocks.First(b => b is PlayerBaseBlock) };
            while (path.Count <= n)
                path.Add(blocks.First(b => b is T && !path.Contains(b) && System.Math.Abs(b.BattlePosX - path.Last().BattlePosX) <= 1 && System.Math.Abs(b.BattlePosY - path.Last().BattlePosY) <= 1));
            return "link " + string.Join(" ", path.Select(b => b.BattlePosX + "," + b.BattlePosY));
        }

        /// <summary>Puts the event block of Prefab/Event/NAME next to the player, in place of the block there; returns the link to it.</summary>
        static string PlaceEvent(string name)
        {
            var player = Board.CurrentPlayer;
            var cell = Board.Blocks.First(b => b != player && b.MainType != BlockType.Enemy && System.Math.Abs(b.BattlePosX - player.BattlePosX) <= 1 && System.Math.Abs(b.BattlePosY - player.BattlePosY) <= 1);
            cell.Hide(0);
            Engine.Step();
            var prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefab/Event/" + name).GetComponent<EventBaseBlock>();
            Board.GetComponent<BattleManager>().SetSingleBlock(prefab, cell.BattlePos, 0);
            Engine.Run(1);
            return $"link {player.BattlePosX},{player.BattlePosY} {cell.BattlePosX},{cell.BattlePosY}";
        }

        /// <summary>Taps the button of the i-th live slot (offered cards first, then the owned ones).</summary>
        static void TapSlot(int i)
        {
            var slots = Engine.Live().Select(g => g.GetComponent<BlockRewardSlotManager>()).Where(s => s != null).ToList();
            slots[i].btn.onClick.Invoke();
            Engine.Run(Commands.Settle);
        }

        [Fact]
        public void ExploreEvents()
        {
            Start();
            foreach (var l in System.IO.File.ReadAllLines("/tmp/scratch-events/cmd"))
            {
                var line = l;
                if (line.StartsWith("#")) continue;
                if (line.StartsWith("chain ")) line = Chain<BaseBlock>(int.Parse(line.Substring(6)));
                if (line.StartsWith("event ")) line = PlaceEvent(line.Substring(6));
                if (line.StartsWith("tap ")) { TapSlot(int.Parse(line.Substring(4))); continue; }
                if (line == "player") { var p = GameManager.Instance.PlayerInfo; output.WriteLine(string.Join(",", p.NormalBlocks.Select(b => b.BlockID + ":" + b.BlockLv)) + " | " + string.Join(",", p.RareBlocks.Select(b => b.BlockID)) + " | " + string.Join(",", p.EpicBlocks.Select(b => b.BlockID)) + " board " + string.Join(",", Board.NormalBlockPrefabs.Select(b => b.BlockID))); continue; }
                if (line.StartsWith("coin ")) { GameManager.Instance.PlayerInfo.Coin = int.Parse(line.Substring(5)); continue; }
                if (line.StartsWith("building ")) { var a = line.Split(' '); GameManager.Instance.UserInfo.BuildingList[System.Enum.Parse<BuildingType>(a[1])] = int.Parse(a[2]); continue; }
                if (line == "learned") { GameManager.Instance.UserInfo.HasLearned = true; continue; }
                if (line == "attack") line = PathTo<AttackBaseBlock, EnemyBaseBlock>();
                var bm = Board?.GetComponent<BattleManager>();
                output.WriteLine("> " + line + (bm != null ? "   [step " + bm.CurrentStep + " t=" + UnityEngine.Time.time + "]" : ""));
                output.WriteLine(line == "show" ? Commands.Show() : Do(line));
            }
            output.WriteLine(string.Join("\n", Engine.Errors));
        }
    }
}
