using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The battle as the host builds BattleScene: links activate blocks, enemies act, kills count,
    /// levels rise. Blocks are put in place the way LearnAreaManager does (hide, then SetSingleBlock).
    /// </summary>
    public class BattleTests : GameTest
    {
        /// <summary>
        /// Searched anew on every access, so it follows whatever the latest scene built; First
        /// throws if no live object has a BattleManager.
        /// </summary>
        static BattleManager Battle => Engine.Live().Select(g => g.GetComponent<BattleManager>()).First(b => b != null);
        /// <summary>
        /// Read through GameManager.Instance on each use rather than cached, so tests always see
        /// the current player model.
        /// </summary>
        static Assets.Script.Data.Model.PlayerInfoModel Player => GameManager.Instance.PlayerInfo;

        /// <summary>A new Dwarf run past the tutorial, on its board.</summary>
        static void NewRun()
        {
            Start();
            // Set before the start clicks so the run skips the tutorial; the assert below makes
            // every test begin in the PlayerLink step.
            GameManager.Instance.UserInfo.HasLearned = true;
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
        }

        /// <summary>
        /// Null slots in Battle.Blocks are skipped; First throws if no block sits at (x, y).
        /// </summary>
        static BaseBlock At(int x, int y) => Battle.Blocks.First(b => b != null && b.BattlePosX == x && b.BattlePosY == y);

        static T Place<T>(string prefabPath, int x, int y, int upgrade = 0) where T : BaseBlock
        {
            // Run(0.5f) steps while t < 0.5 - 1e-4 in 1/60 s increments, so the hidden block gets
            // 30 frames before its replacement is set.
            At(x, y).Hide(0, true, false);
            Engine.Run(0.5f);
            var prefab = Resources.Load<GameObject>(prefabPath).GetComponent<T>();
            // Only the prefab's component is passed in. An EnemyBaseBlock goes through
            // BattleBlockManager.SetSingleEnemy and ignores upgrade; anything else goes through
            // SetSingleBlock with the upgrade level. The result is cast back to T.
            return prefab is EnemyBaseBlock enemy
                ? (T)(BaseBlock)Battle.GetComponent<BattleBlockManager>().SetSingleEnemy(enemy, new Vector2(x, y))
                : (T)Battle.SetSingleBlock(prefab, new Vector2(x, y), upgrade);
        }

        /// <summary>How many frames showed a wound effect while <paramref name="play"/> ran.</summary>
        static int WoundFramesDuring(System.Action play)
        {
            var wounds = 0;
            // Sums live wound objects on every frame, so one effect lasting 3 frames adds 3; the
            // result counts frames times effects, not distinct wounds.
            System.Action count = () => wounds += Engine.Live().Count(g => g.GetComponent<BaseWoundEffect>() != null);
            Engine.PerFrame.Add(count);
            // The finally removes the hook even if play throws, so the counter never stays in
            // PerFrame for later tests.
            try { play(); } finally { Engine.PerFrame.Remove(count); }
            return wounds;
        }

        /// <summary>
        /// Each row gives a block prefab and the hp, shield and coin gains expected when it is
        /// linked from (0,0) to (1,0).
        /// </summary>
        [Theory]
        [InlineData("Prefab/Block/Dwarf/Coin/5-1", 0, 0, 1)]
        [InlineData("Prefab/Block/Dwarf/Defense/3-1", 0, 2, 0)]
        [InlineData("Prefab/Block/Dwarf/Potion/4-1", 2, 0, 0)]
        public void ALinkActivatesTheBlockWithItsNumbers(string block, int hp, int shield, int coin)
        {
            NewRun();
            // Hp is lowered by 10 first, so a healing block has room to raise it.
            Player.SetHpCurrent(Player.CurrentHp - 10);
            var before = (Player.CurrentHp, Player.CurrentShield, Player.Coin);
            Place<BaseBlock>(block, 1, 0);
            Do("link 0,0 1,0");
            Assert.Equal((before.CurrentHp + hp, before.CurrentShield + shield, before.Coin + coin), (Player.CurrentHp, Player.CurrentShield, Player.Coin));
            // One accepted link moves the round counter from 1 to 2.
            Assert.Equal(2, Battle.GetComponent<BattleRoundManager>().Round);
            Assert.Empty(Engine.Errors);
        }
    
        [Fact]
        public void AnAttackChainKillsTheEnemy()
        {
            NewRun();
            Place<BaseBlock>("Prefab/Block/Dwarf/Attack/2-1", 1, 0);
            var skull = Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 2, 0);
            Do("link 0,0 1,0 2,0");
            // The linked skull must be gone from Battle.Blocks and counted as exactly one kill.
            Assert.DoesNotContain(skull, Battle.Blocks);
            Assert.Equal(1, Battle.GetComponent<BattleRoundManager>().Kill);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnEnemyInRangeWoundsThePlayerOnItsTurn()
        {
            NewRun();
            var skull = Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 1, 1);
            var hp = Player.CurrentHp;
            Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 0, 1);
            Do("link 0,0 0,1");
            // After the first link hp is unchanged; only after the second link must hp drop by
            // exactly skull.Damage.
            Assert.Equal(hp, Player.CurrentHp);
            Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 0, 1);
            Do("link 0,0 0,1");
            Assert.Equal(hp - skull.Damage, Player.CurrentHp);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ADeadEnemyOnlyEndsItsTurn()
        {
            NewRun();
            var skull = Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 1, 1);
            Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 0, 1);
            // This link spends one turn before the direct call below, so the skull has had a turn
            // before it is marked dead.
            Do("link 0,0 0,1");   // the skull wakes up
            var hp = Player.CurrentHp;
            var turnsEnded = 0;
            skull.OnMoveOver += _ => turnsEnded++;
            // The dead skull's action is started directly, then 5 s of frames run; exactly one
            // OnMoveOver and unchanged hp are expected.
            skull.Dead = true;
            skull.StartAction(0, Battle.Player);
            Engine.Run(5);
            Assert.Equal((1, hp), (turnsEnded, Player.CurrentHp));
        }

        [Fact]
        public void AnUpgradedDragonBreathSplashesEachEnemyBehindTheTargetOnce()
        {
            NewRun();
            Place<BaseBlock>("Prefab/Block/Dwarf/Attack/2-7", 1, 0, upgrade: 1);
            Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 2, 0);
            var behind = Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 3, 1);
            // Only the skull at (3,1), which is off the link path, is checked. An exact combined
            // drop of 5 in hp plus shield is required.
            var before = behind.HpCurrent + behind.ShieldCurrent;
            Do("link 0,0 1,0 2,0");
            Assert.Equal(before - 5, behind.HpCurrent + behind.ShieldCurrent);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StackedThornsReflectTheHigherRateAndGiveItAllBackWhenTheyEnd()
        {
            NewRun();
            var rate = Player.ReflectDamageRate;
            Place<BaseBlock>("Prefab/Block/Dwarf/Defense/3-10", 1, 0);
            Place<BaseBlock>("Prefab/Block/Dwarf/Defense/3-10", 2, 0, upgrade: 1);
            Do("link 0,0 1,0 2,0");
            // Two thorns blocks, the second one upgraded, must raise ReflectDamageRate by 0.5 in
            // total, compared to 3 decimal places.
            Assert.Equal(rate + 0.5f, Player.ReflectDamageRate, 3);
            // Three more links, each from tile (2,0) through a fresh coin block at (2,1), must
            // bring the rate back to exactly its starting value.
            for (var turn = 0; turn < 3; turn++)
            {
                Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 2, 1);
                Do("link 2,0 2,1");
            }
            Assert.Equal(rate, Player.ReflectDamageRate, 3);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ADodgedChargeStillBringsTheChargerOntoItsNewTile()
        {
            NewRun();
            // With the player's DodgeRate at 1, the daemon's moves are exercised without the
            // player taking its hits.
            Player.DodgeRate = 1;
            var daemon = Place<EnemyBaseBlock>("Prefab/Enemy/DaemonSkull", 3, 0);
            // Keyed by board position before any turn passes, so the daemon's final transform can
            // be compared with the world position of the tile it ended on.
            var tiles = Battle.Blocks.ToDictionary(b => b.BattlePos, b => b.transform.position);
            for (var turn = 0; turn < 2; turn++)
            {
                Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 0, 1);
                Do("link 0,0 0,1");
            }
            // The daemon must have left (3,0) and stand exactly on the recorded position of its
            // new tile.
            Assert.NotEqual(new Vector2(3, 0), daemon.BattlePos);
            Assert.Equal(tiles[daemon.BattlePos], daemon.transform.position);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("DaemonSkull", 1, 1)]
        [InlineData("Bat", 1, 1)]
        [InlineData("Chompers", 1, 1)]
        [InlineData("PirateSkull", 2, 2)]
        [InlineData("Executioner", 1, 4)]
        [InlineData("RafflesiaSeed", 1, 1)]
        public void ADodgedAttackShowsNoWound(string enemy, int x, int y)
        {
            NewRun();
            Player.DodgeRate = 1;
            Place<EnemyBaseBlock>("Prefab/Enemy/" + enemy, x, y);
            Assert.Equal(0, WoundFramesDuring(() =>
            {
                for (var turn = 0; turn < 2; turn++)
                {
                    Place<BaseBlock>("Prefab/Block/Dwarf/Defense/3-10", 0, 1);
                    Do("link 0,0 0,1");
                }
            }));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AHitTheEnemyDodgesShowsNoWound()
        {
            NewRun();
            Player.DodgeRate = 1;
            Place<BaseBlock>("Prefab/Block/Dwarf/Attack/2-10", 1, 0);
            var skull = Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 2, 0);
            // Both sides dodge every hit here, so the player's hit and any reply to it must both
            // show no wound.
            skull.DodgeRate = 1;
            Assert.Equal(0, WoundFramesDuring(() => Do("link 0,0 1,0 2,0")));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ADodgedFireNovaBurnsNoTileAroundThePlayer()
        {
            NewRun();
            Player.DodgeRate = 1;
            Place<EnemyBaseBlock>("Prefab/Enemy/FireDragon", 2, 2);
            // Four turns of coin links pass next to the FireDragon. Afterwards no block on the
            // board may carry a BurnBuffScript.
            for (var turn = 0; turn < 4; turn++)
            {
                Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 0, 1);
                Do("link 0,0 0,1");
            }
            Assert.DoesNotContain(Battle.Blocks, b => b.BuffList.Any(buff => buff is BurnBuffScript));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheLinkRulesRefuseABlockOutOfRangeOrOfTheWrongType()
        {
            NewRun();
            var coin = Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", 1, 0);
            var shield = Place<BaseBlock>("Prefab/Block/Dwarf/Defense/3-1", 2, 0);
            // This link skips tile (1,0). The round staying at 1 shows the link was refused.
            Do("link 0,0 2,0");
            Assert.Equal(1, Battle.GetComponent<BattleRoundManager>().Round);
            Assert.True(coin != null);
            // After the three-tile link, coin must be 1 and shield 0. The coin block's gain
            // counts, but the Defense block at the end of the chain adds nothing.
            Do("link 0,0 1,0 2,0");
            Assert.Equal((1, 0), (Player.Coin, Player.CurrentShield));
            Assert.True(shield != null);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ExperienceFromALongChainRaisesALevelWhoseEffectApplies()
        {
            NewRun();
            // Exp starts at 9. The nine coin blocks in path form a ten-tile chain from (0,0),
            // along row 0 to x=5 and back along row 1, and Lv must then be 1.
            Player.LvStatus.Exp = 9;
            var path = new[] { (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (5, 1), (4, 1), (3, 1), (2, 1) };
            foreach (var (x, y) in path) Place<BaseBlock>("Prefab/Block/Dwarf/Coin/5-1", x, y);
            Do("link 0,0 " + string.Join(" ", path.Select(p => p.Item1 + "," + p.Item2)));
            Assert.Equal(1, Player.LvStatus.Lv);
            // Choosing btnSkill1 must add exactly one level effect and return the battle to
            // PlayerLink.
            Do("click btnSkill1");
            Assert.Single(Player.LvStatus.EffectList);
            Assert.Equal(BattleManager.Step.PlayerLink, Battle.CurrentStep);
            Assert.Empty(Engine.Errors);
        }
    
        [Theory]
        [InlineData("DodgeRate", 0)]
        [InlineData("BlockRate", 4)]
        [InlineData("ObstructRate", 1)]
        public void AnEnemyDodgesBlocksOrObstructsThePlayersHitByItsRates(string rate, int wound)
        {
            NewRun();
            var skull = Place<EnemyBaseBlock>("Prefab/Enemy/Skull", 1, 0);
            // The property is set by name through reflection. GetProperty returns null for a name
            // EnemyBaseBlock lacks, and SetValue then throws a NullReferenceException.
            typeof(EnemyBaseBlock).GetProperty(rate).SetValue(skull, 1f);
            var before = skull.HpCurrent + skull.ShieldCurrent;
            Do("link 0,0 1,0");
            // The expected combined hp-plus-shield loss per row is 0 for DodgeRate, 4 for
            // BlockRate and 1 for ObstructRate.
            Assert.Equal(before - wound, skull.HpCurrent + skull.ShieldCurrent);
            Assert.Empty(Engine.Errors);
        }
    }
}
