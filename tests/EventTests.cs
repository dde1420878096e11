/*
 * Plays Dwarf runs through clicks and link commands to check each event block's effect on the
 * profile and on the board. It also checks that a bonfire save resumes from the main menu and that
 * the tutorial stage runs to its end. Most tests call StartRun, then LinkToEvent to drop an event
 * in beside the player, press the event's buttons, and check that the battle is back at
 * PlayerLink. Board, Battle and Player are looked up again on every access, so they stay valid
 * after a scene reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Assets.Script.PlayerLevelEffect;
using Host;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>In-battle events, continuing a bonfire save and the LearnLand tutorial.</summary>
    public class EventTests : GameTest
    {
        /// <summary>
        /// Board is null when no live object carries a BattleBlockManager, and Battle then throws,
        /// so both need an open battle scene.
        /// </summary>
        static BattleBlockManager Board => Engine.Live().Select(g => g.GetComponent<BattleBlockManager>()).FirstOrDefault(b => b != null);
        static BattleManager Battle => Board.GetComponent<BattleManager>();
        static PlayerInfoModel Player => GameManager.Instance.PlayerInfo;
        /// <summary>
        /// Throws if no live object with this name has a Text component.
        /// </summary>
        static string Text(string name) => Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<Text>()).First(t => t != null).text;
        static string Cell(BaseBlock b) => b.BattlePosX + "," + b.BattlePosY;
        /// <summary>
        /// The square includes the block's own cell. For example, (2,3) and (3,4) are near each
        /// other, while (2,3) and (4,3) are not. Callers exclude the starting block themselves.
        /// </summary>
        static bool Near(BaseBlock a, BaseBlock b) => Math.Abs(a.BattlePosX - b.BattlePosX) <= 1 && Math.Abs(a.BattlePosY - b.BattlePosY) <= 1;

        /// <summary>A new Dwarf run in CurseCave, these buildings built, at its first link.</summary>
        static void StartRun(params (BuildingType type, int lv)[] buildings)
        {
            Start();
            // Setting HasLearned before pressing start keeps the run out of the LearnLand
            // tutorial; the tutorial test shows the run going there without it.
            GameManager.Instance.UserInfo.HasLearned = true;
            // Building levels go into UserInfo.BuildingList before the run starts, where the
            // events later read them.
            foreach (var (type, lv) in buildings) GameManager.Instance.UserInfo.BuildingList[type] = lv;
            Do("click btnStart");
            Do("click btnDwarf");
        }

        /// <summary>Puts the event block Prefab/Event/NAME next to the player in place of the block there and links to it.</summary>
        static BaseBlock LinkToEvent(string name)
        {
            // Takes the first neighbouring block that is neither the player nor an enemy; First
            // throws if there is none.
            var cell = Board.Blocks.First(b => b != Board.CurrentPlayer && b.MainType != BlockType.Enemy && Near(b, Board.CurrentPlayer));
            // The old block is hidden and one step is run before SetSingleBlock fills the same
            // BattlePos.
            cell.Hide(0);
            Engine.Step();
            // The returned block is the one placed on the board. Callers use its BattlePos, for
            // instance as the bonfire position.
            var block = Battle.SetSingleBlock(Resources.Load<GameObject>("Prefab/Event/" + name).GetComponent<EventBaseBlock>(), cell.BattlePos, 0);
            Engine.Run(1);
            Do($"link {Cell(Board.CurrentPlayer)} {Cell(block)}");
            return block;
        }

        /// <summary>
        /// Slots are told apart by the exact, case-sensitive name of their direct parent, so
        /// "SelectionContainer", "Container" and "container" are separate lookups.
        /// </summary>
        static List<BlockRewardSlotManager> Slots(string container) => Engine.Live().Select(g => g.GetComponent<BlockRewardSlotManager>())
            .Where(s => s != null && s.transform.parent != null && s.transform.parent.name == container).ToList();

        static void Tap(BlockRewardSlotManager slot)
        {
            // Invokes the button's onClick directly instead of going through a click command, then
            // lets the engine settle.
            slot.btn.onClick.Invoke();
            Engine.Run(Commands.Settle);
        }

        /// <summary>Links the player one step onto a neighbouring plain block.</summary>
        static void StepAside() => Do($"link {Cell(Board.CurrentPlayer)} {Cell(Board.Blocks.First(b => b.MainType is BlockType.Coin or BlockType.Defense or BlockType.Potion && Near(b, Board.CurrentPlayer)))}");

        /// <summary>
        /// Leaves the battle through the menu button and confirmation; the bonfire test then
        /// expects the MainMenu scene.
        /// </summary>
        static void QuitToMenu()
        {
            Do("click Button");
            Do("click btnQuit");
            Do("click btnYes");
        }

        [Fact]
        public void RewardChestPutsThePickedBlockInAFreeSlotAndTheBoardRollsIt()
        {
            StartRun();
            LinkToEvent("RewardChest");
            var offered = Slots("SelectionContainer");
            Assert.Equal(3, offered.Count);
            // None of the three offered blocks may already be among the player's normal blocks.
            Assert.All(offered, s => Assert.DoesNotContain(Player.NormalBlocks, b => b.BlockID == s.BlockID));
            Tap(offered[1]);
            Tap(Slots("Container").Last());

            var owned = Player.NormalBlocks.Concat(Player.RareBlocks).Concat(Player.EpicBlocks).Select(b => b.BlockID).ToList();
            Assert.Contains(offered[1].BlockID, owned);
            // The board's prefab lists must also hold the new ID, so later refills can roll it.
            Assert.Contains(offered[1].BlockID, Board.NormalBlockPrefabs.Concat(Board.RareBlockPrefabs).Concat(Board.EpicBlockPrefabs).Select(b => b.BlockID));
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RewardChestReplacesAnOwnedBlockOrIsSkipped(bool replace)
        {
            StartRun();
            LinkToEvent("RewardChest");
            var offered = Slots("SelectionContainer")[0];
            // The first offer is Normal quality, which is why the replace case expects it in
            // NormalBlocks.
            Assert.Equal(BlockQuality.Normal, offered.block.Quality);
            if (replace)
            {
                Tap(offered);
                Tap(Slots("Container")[0]);
            }
            else Do("click btnskip");

            // Worked case: the run starts with 2-1, 3-1, 4-1 and 5-1. Replacing slot 0 drops 2-1
            // and appends the new ID at the end, while skipping leaves the list unchanged.
            var expected = replace ? new[] { "3-1", "4-1", "5-1", offered.BlockID } : new[] { "2-1", "3-1", "4-1", "5-1" };
            Assert.Equal(expected, Player.NormalBlocks.Select(b => b.BlockID));
            Assert.Equal(expected, Board.NormalBlockPrefabs.Select(b => b.BlockID));
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
        }

        [Fact]
        public void BonfireSavesTheRunAndHealsByItsBuildingLevel()
        {
            StartRun((BuildingType.Bonfire, 5));
            // The 50 damage makes the bonfire's heal visible in CurrentHp.
            Player.AddCombatHp(-50, new AnimationConfig());
            var bonfire = LinkToEvent("Bonfire").BattlePos;

            // Linking alone must already write stage.sav, the bonfire position and the saved
            // flags, before its dialog is closed.
            Assert.True(File.Exists(SaveFile("stage.sav")));
            Assert.Equal(bonfire, UserData.LoadGameStatus().BonfirePos);
            Assert.True(UserData.LoadPlayer().HasSaved);
            Assert.True(GameManager.Instance.UserInfo.HasRunningGame);
            // The heal is checked only after waiting and pressing the dialog button.
            Do("wait 1");
            Do("click btn");
            Assert.Equal(80, Player.CurrentHp);
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
            Assert.Equal(bonfire, Board.CurrentPlayer.BattlePos);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BonfireSaveContinuesWhereItStopped()
        {
            StartRun();
            StepAside();
            // The buff is created from its prefab and initialised with 253, which GetTag must
            // return after the resume.
            var fury = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefab/Buff/FuryBuff")).GetComponent<BuffBase>();
            fury.Init(253, Battle.Blocks, Battle.Player, 3);
            Player.AddBuff(fury, Battle);
            new ExtraCoin().Run(Player.LvStatus.EffectList, Battle, GameManager.Instance, PlayerClass.Dwarf);
            var chance = Player.LvStatus.ExtraCoinChance;
            var round = Board.GetComponent<BattleRoundManager>().Round;
            var bonfire = LinkToEvent("Bonfire").BattlePos;
            // Buff rounds and damage are read after linking to the bonfire, so they are the values
            // the save holds.
            var buffRounds = fury.CurrentRound;
            var damage = Player.Damage;
            Do("wait 1");
            Do("click btn");
            // Moving after the save makes the live position differ from the saved one, so the
            // later position check proves the save was loaded.
            StepAside();
            QuitToMenu();
            Assert.Equal("MainMenu", Engine.CurrentScene);

            Do("click btnContinue");
            Assert.Equal("BattleScene", Engine.CurrentScene);
            var roundManager = Board.GetComponent<BattleRoundManager>();
            // The round count was read before the bonfire link and must come back unchanged, with
            // area index 0.
            Assert.Equal((0, round), (roundManager.CurrentAreaIndex, roundManager.Round));
            Assert.Equal(bonfire, Board.CurrentPlayer.BattlePos);
            // Exactly one buff must be restored.
            var buff = Assert.Single(Player.Buffs).Buff;
            Assert.IsType<FuryBuffScript>(buff);
            Assert.Equal((buffRounds, 253), (buff.CurrentRound, buff.GetTag()));
            Assert.Equal(damage, Player.Damage);
            Assert.Equal("ExtraCoin", Assert.Single(Player.LvStatus.EffectList).EffectName);
            Assert.Equal(chance, Player.LvStatus.ExtraCoinChance);
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData(60, 35, 1)]
        [InlineData(20, 20, 0)]
        public void BlacksmithUpgradesABlockAtThePriceOfItsBuildingLevel(int coins, int left, int level)
        {
            // Worked case: with the blacksmith at level 2, 60 coins leave 35, so one upgrade costs
            // 25. With 20 coins nothing is bought and no coins are spent.
            StartRun((BuildingType.Blacksmith, 2));
            Player.Coin = coins;
            LinkToEvent("Blacksmith");
            // Four slots are shown, one for each of the four normal blocks.
            Assert.Equal(4, Slots("container").Count);
            foreach (var button in new[] { "btn", "btn", "btnBack", "btnclose" }) Do("click " + button);

            Assert.Equal(left, Player.Coin);
            Assert.Equal(new[] { level, 0, 0, 0 }, Player.NormalBlocks.Select(b => b.BlockLv));
            // UpgradeCoinOrigin is 50 with no upgrade and 100 after one.
            Assert.Equal(50 + 50 * level, Player.UpgradeCoinOrigin);
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void WishingFountainRaisesMaxHpAndHealsOnASuccessfulWish()
        {
            StartRun((BuildingType.WishFountion, 5));
            Player.AddCombatHp(-50, new AnimationConfig());
            LinkToEvent("WishingFountain");
            // Whether the wish worked is read from the dialog text before the button closes it.
            var success = Text("content") != Local.GetCommonText(CommonText.WishingResult_Fail);
            Do("click btn");

            // On failure, only the 50 damage shows (max 80, hp 30). On success, max rises by 10 to
            // 90 and hp to 85.
            Assert.Equal(success ? (90, 85) : (80, 30), (Player.HpMax, Player.CurrentHp));
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
        }

        [Fact]
        public void TrainingDummyRaisesDamageAndMaxShieldOnASuccessfulTraining()
        {
            StartRun((BuildingType.TrainingDummy, 5));
            LinkToEvent("TrainingDummy");
            var success = Text("content") != Local.GetCommonText(CommonText.TrainingRs_Fail);
            Do("click btn");

            // A successful training raises damage from 5 to 8 and max shield from 25 to 33.
            Assert.Equal(success ? (8, 33) : (5, 25), (Player.Damage, Player.ShieldMax));
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
        }

        [Theory]
        [InlineData(2, typeof(BlacksmithManager))]
        [InlineData(5, typeof(BonfireManager))]
        public void AnAreaOffersItsEventOnTheFirstRefill(int area, Type eventType)
        {
            StartRun();
            // The saved status sets only the area; its other fields keep their defaults.
            UserData.SaveGameStatus(new GameStatusModel { CurrentStageArea = area });
            Player.HasSaved = true;
            UserData.SavePlayerInfo(Player);
            QuitToMenu();
            Do("click btnContinue");
            // Right after continuing, no event block is on the board; the event only comes with
            // the first refill after a move.
            Assert.DoesNotContain(Board.Blocks, b => b is EventBaseBlock);

            StepAside();
            Assert.Equal(area, Board.GetComponent<BattleRoundManager>().CurrentAreaIndex);
            Assert.Single(Board.Blocks, b => b is EventBaseBlock);
            Assert.IsType(eventType, Board.Blocks.Single(b => b is EventBaseBlock));
        }

        /// <summary>Runs until the battle waits for the player's link.</summary>
        static void WaitForLink()
        {
            // The bound of 60 * 60 = 3600 steps keeps the loop finite if PlayerLink never comes.
            for (var t = 0; t < 60 * 60 && Battle.CurrentStep != BattleManager.Step.PlayerLink; t++) Engine.Step();
        }

        /// <summary>A link from the player over the next n neighbouring blocks.</summary>
        static string Chain(int n)
        {
            // The path is built greedily: each next block is the first one near the last that is
            // not already used. There is no check on block type, and First throws if the path gets
            // stuck.
            var path = new List<BaseBlock> { Board.CurrentPlayer };
            while (path.Count <= n) path.Add(Board.Blocks.First(b => !path.Contains(b) && Near(b, path.Last())));
            return "link " + string.Join(" ", path.Select(Cell));
        }

        /// <summary>A link from the player over one or more attack blocks to the enemy (breadth first).</summary>
        static string Attack()
        {
            // from maps each reached attack block to the block before it; the attack blocks next
            // to the player are seeded with the player.
            var from = Board.Blocks.Where(b => b is AttackBaseBlock && Near(b, Board.CurrentPlayer)).ToDictionary(b => b, b => (BaseBlock)Board.CurrentPlayer);
            var queue = new Queue<BaseBlock>(from.Keys);
            while (queue.Count > 0)
            {
                var b = queue.Dequeue();
                var enemy = Board.Blocks.FirstOrDefault(e => e is EnemyBaseBlock && Near(e, b));
                if (enemy != null)
                {
                    var cells = new List<string> { Cell(enemy) };
                    // The walk back ends when GetValueOrDefault returns null at the player, which
                    // is not a key. For example, player P, attack A1 and A2, and enemy E give
                    // "link P A1 A2 E".
                    for (var x = b; x != null; x = from.GetValueOrDefault(x)) cells.Insert(0, Cell(x));
                    return "link " + string.Join(" ", cells);
                }
                foreach (var n in Board.Blocks.Where(n => n is AttackBaseBlock && !from.ContainsKey(n) && Near(n, b)))
                {
                    from[n] = b;
                    queue.Enqueue(n);
                }
            }
            // With no attack path to an enemy, the command names no cells.
            return "link";
        }

        [Fact]
        public void TutorialRunsToItsEndAndTheNextRunStartsAtCurseCave()
        {
            Start();
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.Equal(StageText.LearnLand, Player.Stage);
            // Four two-block chains, one attack and one more chain, each sent only once the battle
            // waits for a link.
            foreach (var step in new Func<string>[] { () => Chain(2), () => Chain(2), () => Chain(2), () => Chain(2), Attack, () => Chain(2) })
            {
                WaitForLink();
                Do(step());
            }
            // Allows up to 1800 steps for the tutorial to end and return to MainMenu.
            for (var t = 0; t < 60 * 30 && Engine.CurrentScene != "MainMenu"; t++) Engine.Step();

            Assert.Equal("MainMenu", Engine.CurrentScene);
            // Finishing the tutorial sets HasLearned and leaves no running game, so the next start
            // goes to CurseCave.
            Assert.True(GameManager.Instance.UserInfo.HasLearned);
            Assert.False(GameManager.Instance.UserInfo.HasRunningGame);
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.Equal(StageText.CurseCave, Player.Stage);
            Assert.Equal("BattleScene", Engine.CurrentScene);
            Assert.Empty(Engine.Errors);
        }
    }
}
