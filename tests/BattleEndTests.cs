/*
 * Plays whole battles through GameTest's Start and Do commands and checks how each ending leaves
 * the live player, the saved data and the scene. NewRun starts a Dwarf run from the main menu. At
 * turns that run into a saved one at a chosen stage and area and reloads the battle from those
 * saves. Step and Fight then play the battle by sending link commands. Buttons parses the command
 * view's button line, and Fight stops once that line offers btn or btnskip. Every test ends by
 * asserting that Engine.Errors stayed empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The end of a battle (stage win, game win, loss, quit, abandon) and the battle's panels.</summary>
    public class BattleEndTests : GameTest
    {
        /// <summary>
        /// The first component of type T on any live object, in Engine.Live order, or null if no
        /// object has one.
        /// </summary>
        static T Find<T>() where T : Component => Engine.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        static PlayerInfoModel Player => GameManager.Instance.PlayerInfo;
        /// <summary>
        /// Needs the second line of Commands.Show to start with "buttons: " and list names
        /// separated by a comma and a space; a shorter line makes Substring throw.
        /// </summary>
        static string[] Buttons() => Commands.Show().Split('\n')[1].Substring("buttons: ".Length).Split(", ");
        /// <summary>
        /// Gives the text of each active object with this name, in Engine.Live order; an object
        /// without a Text component gives a null entry.
        /// </summary>
        static List<string> Texts(string name) => Engine.Live().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UnityEngine.UI.Text>()?.text).ToList();

        /// <summary>A new Dwarf run, in its battle.</summary>
        static void NewRun()
        {
            Start();
            // Without this flag a profile's first run goes to LearnLand, as BetweenRunsTests
            // checks; with it the run starts at CurseCave.
            GameManager.Instance.UserInfo.HasLearned = true;
            Do("click btnStart");
            Do("click btnDwarf");
        }

        /// <summary>A run of this stage saved at the start of the given area (as a bonfire saves it), continued.</summary>
        static void At(StageText stage, int area, Action<PlayerInfoModel> setup = null)
        {
            NewRun();
            Player.Stage = stage;
            Player.HasSaved = true;
            // The setup callback runs before the save, so its changes, such as an added block, are
            // part of what the reloaded battle reads.
            setup?.Invoke(Player);
            UserData.SavePlayerInfo(Player);
            UserData.SaveGameStatus(new GameStatusModel { CurrentStageArea = area });
            // Going through the load scene and running the engine with Commands.Settle rebuilds
            // the battle from the saved player and area before At returns.
            SceneHelper.SceneLoadAsync(SceneHelper.SCENE_LoadBattle);
            Engine.Run(Commands.Settle);
        }

        /// <summary>Links the player to an enemy through attack blocks, else one step onto a plain block.</summary>
        static void Step()
        {
            var board = Find<BattleBlockManager>();
            var blocks = board.Blocks.Where(b => b != null).ToList();
            // Neighbours are the eight surrounding cells: the larger of the x and y differences is
            // at most 1, and a block is never its own neighbour.
            bool near(BaseBlock a, BaseBlock b) => a != b && Math.Max(Math.Abs(a.BattlePosX - b.BattlePosX), Math.Abs(a.BattlePosY - b.BattlePosY)) <= 1;
            // This is a breadth-first search over paths that start at the player, so the first
            // enemy reached ends the shortest chain of attack blocks.
            var paths = new Queue<List<BaseBlock>>(new[] { new List<BaseBlock> { board.CurrentPlayer } });
            while (paths.Count > 0)
            {
                var path = paths.Dequeue();
                foreach (var b in blocks.Where(b => near(path[^1], b) && !path.Contains(b)))
                {
                    if (b.MainType == BlockType.Enemy) { Link(path.Append(b)); return; }
                    // A path grows only while it has fewer than 5 entries. For example, [player,
                    // a1, a2, a3, a4] has 5 and stops, so at most 4 attack blocks come before the
                    // enemy.
                    if (b.MainType == BlockType.Attack && path.Count < 5) paths.Enqueue(path.Append(b).ToList());
                }
            }
            // When no enemy is in reach, this links one step to the first neighbouring coin,
            // defense, attack or potion block; First throws if there is none.
            Link(new[] { board.CurrentPlayer, blocks.First(b => near(board.CurrentPlayer, b) && b.MainType is BlockType.Coin or BlockType.Defense or BlockType.Attack or BlockType.Potion) });
        }

        static void Link(IEnumerable<BaseBlock> path) => Do("link " + string.Join(" ", path.Select(b => b.BattlePosX + "," + b.BattlePosY)));

        /// <summary>Fights until the battle's end shows a button: the player hits hard and is kept alive.</summary>
        static void Fight(int damage = 999)
        {
            // Runs at most 60 steps. Before each one, damage is set and HP is refilled to 999, so
            // the player outlasts the enemies until the end screen offers btn or btnskip.
            for (var i = 0; i < 60 && !Buttons().Intersect(new[] { "btn", "btnskip" }).Any(); i++)
            {
                Player.Damage = damage;
                Player.HpMax = 999;
                Player.SetHpCurrent(Player.HpMax);
                Step();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void StageWinGivesTheRewardsAndStartsTheNextStage(bool epicSlotTaken)
        {
            // When the epic slot already holds a block, the second click must replace it; either
            // way the player ends with exactly the picked block.
            At(StageText.CurseCave, 6, player => { if (epicSlotTaken) player.AddBlock("2-14"); });
            Fight();
            Assert.Contains("btnskip", Buttons());
            int coin = Player.Coin, hp = Player.HpMax;
            Do("click btn");   // picks the first of the three epic blocks
            // The picked slot is the one under SelectionContainer still shown with a positive y
            // scale; Single fails if there is none or more than one.
            var picked = Find<StageRewardManager>().GetComponentsInChildren<BlockRewardSlotManager>()
                .Single(s => s.transform.parent.name == "SelectionContainer" && s.transform.localScale.y > 0).BlockID;
            Do("click btn");   // places it in the epic slot, or replaces the epic block there
            Do("click BtnHpUp");
            Do("click BtnCoinUp");

            Assert.Equal("BattleScene", Engine.CurrentScene);
            var stage = Find<BattleRoundManager>().CurrentStage;
            // After the rewards, the run must be at level 2, both in memory and in the save, with
            // 5 more max HP, 25 more coins and one boss kill.
            Assert.Equal(2, stage.Level);
            var saved = UserData.LoadPlayer();
            foreach (var player in new[] { Player, saved })
            {
                Assert.Equal(stage.StageName, player.Stage);
                Assert.Equal(new[] { picked }, player.EpicBlocks.Select(b => b.BlockID));
                Assert.Equal(hp + 5, player.HpMax);
                Assert.Equal(coin + 25, player.Coin);
                Assert.Equal(1, player.BossKill);
            }
            Assert.True(GameManager.Instance.UserInfo.HasRunningGame);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void GameWinCreditsTheDoubledScoreAndEndsTheRun()
        {
            At(StageText.AbandonMine, 6);
            Fight(29);
            // The score rows are parsed in Engine.Live order; the last must be twice the one
            // before it and equal the coins credited to the profile.
            var rows = Texts("scorenum").Select(int.Parse).ToList();
            Assert.Equal(rows[^1], 2 * rows[^2]);
            Assert.Equal(rows[^1], UserData.GetUser().Coin);
            Assert.False(UserData.GetUser().HasRunningGame);

            Do("click btn");
            Assert.Equal("MainMenu", Engine.CurrentScene);
            Assert.DoesNotContain("btnContinue", Buttons());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LossAtNoHpSavesTheCoinsAndEndsTheRun()
        {
            NewRun();
            Player.Coin = 6;
            // With HP at 0, one link to a defense block whose coordinates are both at most 1 is
            // enough to reach the loss screen.
            Player.SetHpCurrent(0);
            var board = Find<BattleBlockManager>();
            Link(new[] { board.CurrentPlayer, board.Blocks.First(b => b.MainType == BlockType.Defense && b.BattlePosX <= 1 && b.BattlePosY <= 1) });
            Assert.Equal(new[] { "6", "6" }, Texts("scorenum"));
            Assert.Equal(6, UserData.GetUser().Coin);
            Assert.False(UserData.GetUser().HasRunningGame);

            Do("wait 1");
            Do("click btn");
            Assert.Equal("MainMenu", Engine.CurrentScene);
            Assert.DoesNotContain("btnContinue", Buttons());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void QuitKeepsTheRunAndContinueResumesIt()
        {
            NewRun();
            Do("click Button");
            Do("click btnQuit");
            Do("click btnYes");
            Assert.Equal("MainMenu", Engine.CurrentScene);
            Assert.True(UserData.GetUser().HasRunningGame);

            // Clearing the in-memory player makes Continue rebuild the run from the save, and the
            // stage and a board of 48 blocks must come back.
            GameManager.Instance.PlayerInfo = null;
            Do("click btnContinue");
            Assert.Equal("BattleScene", Engine.CurrentScene);
            Assert.Equal(StageText.CurseCave, Player.Stage);
            Assert.Equal(48, Find<BattleBlockManager>().Blocks.Count);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AbandonAfterYesLosesTheRun()
        {
            NewRun();
            Do("click Button");
            Do("click btnAbandon");
            // No closes the question without ending the run, so btn stays absent until Yes is
            // clicked.
            Do("click btnNo");
            Assert.DoesNotContain("btn", Buttons());
            Do("click btnAbandon");
            Do("click btnYes");
            Assert.Contains("btn", Buttons());
            Assert.False(UserData.GetUser().HasRunningGame);

            Do("click btn");
            Assert.Equal("MainMenu", Engine.CurrentScene);
            Assert.DoesNotContain("btnContinue", Buttons());
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// Each row holds the button that opens a panel, the button that closes it, and an object
        /// the open panel must show.
        /// </summary>
        [Theory]
        [InlineData("showEquipedBlockButton", "btnclose", "title")]
        [InlineData("btnPlayerInfo", "btnClose", "lvText")]
        [InlineData("Button", "BtnClose", "quitMessage")]
        public void APanelPausesTheBattleUntilClosed(string open, string close, string shown)
        {
            NewRun();
            var battle = Find<BattleManager>();
            Do("click " + open);
            Assert.Equal(BattleManager.Step.Pause, battle.CurrentStep);
            Assert.Contains(Engine.Live(), g => g.name == shown && g.activeInHierarchy);
            Do("click " + close);
            Assert.Equal(BattleManager.Step.PlayerLink, battle.CurrentStep);
            Assert.DoesNotContain(close, Buttons());
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BuffPanelsListThePlayersAndABlocksBuffs()
        {
            // The test expects the reloaded board to hold a FuryPotionManager block with x within
            // 1 of zero and y at most 1; linking it must leave exactly one non-empty buff
            // description.
            At(StageText.CurseCave, 0, player => { player.AddBlock("4-5"); player.RarePercent = 100; });
            var fury = Find<BattleBlockManager>().Blocks.First(b => b is FuryPotionManager && Math.Abs(b.BattlePosX) <= 1 && b.BattlePosY <= 1);
            Link(new[] { Find<BattleBlockManager>().CurrentPlayer, fury });
            Do("click showBuffButton");
            Assert.Single(Texts("DescText"), d => d.Length > 0);
            Do("click btnclose");

            // A one-second hold on a block shows it, with its buffs.
            var board = Find<BattleBlockManager>();
            var block = board.Blocks.First(b => b.MainType == BlockType.Coin);
            // A buff from the b-1 prefab is attached to a coin block by hand, with 2 as the last
            // Init argument; the round text must show that 2 later.
            var buff = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Buff/b-1")).GetComponent<BuffBase>();
            buff.Init(0, board.Blocks, block, 2);
            block.AddBuff(buff);
            // The hold is aimed at the controller object whose Parent is that block, and its world
            // position is turned into screen coordinates for both the mouse and the touch.
            var controller = Engine.Live().Select(g => g.GetComponent<BattleControllerScript>()).First(c => c != null && c.Parent == block);
            Input.mousePosition = Camera.main.WorldToScreenPoint(controller.transform.position);
            Input.Touches.Add(new Touch { phase = TouchPhase.Stationary, position = Input.mousePosition });
            // The stationary touch is held for 1.2 seconds and then released, and the engine runs
            // one more second before the panel is read.
            Engine.Run(1.2f);
            Input.Touches.Clear();
            Engine.Run(1);
            Assert.Equal(new[] { block.BlockName }, Texts("nameText"));
            Assert.Equal(new[] { "2" }, Texts("RoundText"));
            Do("click btnClose");
            Assert.Empty(Texts("nameText"));
            Assert.Equal(BattleManager.Step.PlayerLink, Find<BattleManager>().CurrentStep);
            Assert.Empty(Engine.Errors);
        }
    }
}
