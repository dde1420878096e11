/*
 * Checks the first screens. The main menu loads four stages, writes the four default save files
 * and shows three buttons. Pressing start moves to SelectPlayer.
 */
using System.IO;
using Assets.Script.Main;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void TheMainMenuLoadsTheProfileAndWritesTheDefaultSaves()
        {
            Start();
            Assert.Equal(4, GameManager.Instance.Stages.Count);
            foreach (var file in new[] { "user.sav", "lock.sav", "Config.sav", "Collection.sav" })
                Assert.True(File.Exists(SaveFile(file)), file);
            Assert.Contains("buttons: btnStart, btnSettings, btnThanks", Do("show"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void NewGameGoesToCharacterSelectWithTheCoins()
        {
            Start();
            GameManager.Instance.UserInfo.Coin = 42;
            Do("click btnStart");
            Assert.Equal("SelectPlayer", Engine.CurrentScene);
            // The profile's 42 coins are shown padded to five digits.
            Assert.Contains("CoinNum: 00042", Do("show"));
        }
    }
}
