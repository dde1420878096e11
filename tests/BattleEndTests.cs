using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class BattleEndTests : GameTest
    {
        readonly ITestOutputHelper output;
        public BattleEndTests(ITestOutputHelper output) { this.output = output; }

        static BattleBlockManager Board => Engine.Live().Select(g => g.GetComponent<BattleBlockManager>()).FirstOrDefault(c => c != null);

        /// <summary>One link: the player to an enemy through attack blocks, else one step onto a plain block.</summary>
        static string Step()
        {
            var board = Board;
            var blocks = board.Blocks.Where(b => b != null).ToList();
            var player = board.CurrentPlayer;
            bool near(BaseBlock a, BaseBlock b) => Math.Max(Math.Abs(a.BattlePosX - b.BattlePosX), Math.Abs(a.BattlePosY - b.BattlePosY)) <= 1;
            var paths = new Queue<List<BaseBlock>>(new[] { new List<BaseBlock> { player } });
            while (paths.Count > 0)
            {
                var path = paths.Dequeue();
                foreach (var b in blocks.Where(b => near(path[^1], b) && !path.Contains(b)))
                {
                    if (b.MainType == BlockType.Enemy) return Link(path.Append(b));
                    if (b.MainType == BlockType.Attack && path.Count < 5) paths.Enqueue(path.Append(b).ToList());
                }
            }
            var step = blocks.Where(b => near(player, b) && b != player && (b.MainType == BlockType.Coin || b.MainType == BlockType.Potion || b.MainType == BlockType.Defense || b.MainType == BlockType.Attack))
                .OrderBy(b => b.BattlePosY).First();
            return Link(new[] { player, step });
        }

        static string Link(IEnumerable<BaseBlock> path) => Commands.Do("link " + string.Join(" ", path.Select(b => b.BattlePosX + "," + b.BattlePosY)));

        /// <summary>A run of this stage saved at the start of the given area, continued in the battle.</summary>
        static void At(StageText stage, int area)
        {
            Start();
            GameManager.Instance.UserInfo.HasLearned = true;
            Do("click btnStart");
            Do("click btnDwarf");
            GameManager.Instance.PlayerInfo.Stage = stage;
            GameManager.Instance.PlayerInfo.HasSaved = true;
            UserData.SavePlayerInfo(GameManager.Instance.PlayerInfo);
            UserData.SaveGameStatus(new GameStatusModel { CurrentStageArea = area });
            SceneHelper.SceneLoadAsync(SceneHelper.SCENE_LoadBattle);
            Engine.Run(Commands.Settle);
        }

        static string[] Buttons() => Commands.Show().Split('\n')[1].Substring("buttons: ".Length).Split(", ");

        /// <summary>Links until the battle ends (a dialog's button shows), the player hitting hard and kept alive.</summary>
        static void Fight()
        {
            for (var i = 0; i < 40 && !Buttons().Intersect(new[] { "btn", "btnskip" }).Any(); i++)
            {
                GameManager.Instance.PlayerInfo.Damage = 999;
                GameManager.Instance.PlayerInfo.SetHpCurrent(GameManager.Instance.PlayerInfo.HpMax);
                Step();
            }
        }

        [Fact]
        public void Explore2()
        {
            At(StageText.CurseCave, 6);
            Fight();
            output.WriteLine(Commands.Show());
            foreach (var c in new[] { "click btn", "click btn", "show", "click BtnHpUp", "click BtnCoinUp", "show", "wait 5", "show" })
                output.WriteLine("> " + c + "\n" + Do(c));
            output.WriteLine(GameManager.Instance.PlayerInfo.Stage + " " + string.Join(",", GameManager.Instance.PlayerInfo.EpicBlocks.Select(b => b.BlockID)));
            output.WriteLine(string.Join("\n", Engine.Errors));
        }

        [Fact]
        public void Explore()
        {
            Start();
            GameManager.Instance.UserInfo.HasLearned = true;
            Do("click btnStart");
            Do("click btnDwarf");
            for (var i = 0; i < 200 && Engine.CurrentScene == "BattleScene" && Board?.CurrentPlayer != null; i++)
            {
                GameManager.Instance.PlayerInfo.Damage = 999;
                GameManager.Instance.PlayerInfo.SetHpCurrent(GameManager.Instance.PlayerInfo.HpMax);
                var r = Step();
                var round = Engine.Live().Select(g => g.GetComponent<BattleRoundManager>()).FirstOrDefault(c => c != null);
                output.WriteLine($"{i}: {r.Trim()} area {round?.CurrentAreaIndex} kills {round?.Kill} buttons " + Commands.Show().Split('\n')[1]);
                if (Engine.Errors.Count > 0) break;
            }
            output.WriteLine(Commands.Show());
            output.WriteLine(string.Join("\n", Engine.Errors));
        }
    }
}
