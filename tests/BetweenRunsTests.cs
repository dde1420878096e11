/*
 * Plays the menus and scenes around a run through GameTest's Start and Do commands, and checks
 * both the live models and what UserData reads back from the save files. Profile starts the game
 * with a learned profile, a coin balance and, if asked, a WoodHouse level. Result plays a run to
 * the abandon result screen with a chosen coin count. Clicked turns one click into either a name
 * or "not " plus the name, so several buttons can be compared as one string. Tests that change
 * GameManager's language or ad type restore it in a finally block.
 */
using System.IO;
using System.Linq;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Together;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Between runs: new run and its preparation panel, buildings, settings, thanks, collection,
    /// language, music, rewarded ads, and the components the scenes carry.</summary>
    public class BetweenRunsTests : GameTest
    {

        /// <summary>
        /// Profile saves nothing itself; the tests read saved coins only after an action that
        /// writes them, such as a purchase.
        /// </summary>
        static UserInfoModel Profile(int coin = 0, int woodHouse = 0)
        {
            Start();
            var user = GameManager.Instance.UserInfo;
            // Learned is set so the Dwarf button leads to the preparation panel or the regular
            // stage, instead of the tutorial that the first test checks.
            user.HasLearned = true;
            user.Coin = coin;
            if (woodHouse > 0) user.BuildingList[BuildingType.WoodHouse] = woodHouse;
            return user;
        }

        static T Find<T>() where T : Component => Engine.Live().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// The music source is found by the MainBack tag; calling GetComponent on a missing object
        /// throws.
        /// </summary>
        static AudioSource MainBack => GameObject.FindGameObjectWithTag("MainBack").GetComponent<AudioSource>();
        /// <summary>
        /// An empty reply from Do counts as a click that went through; any other reply gives "not "
        /// plus the name.
        /// </summary>
        static string Clicked(string name) => Do("click " + name) == "" ? name : "not " + name;

        [Fact]
        public void NewRun_FirstEverGoesToTheTutorial_SavedAndLoaded()
        {
            // Profile is not used here, so the profile has not learned yet and the first run goes
            // to LearnLand, which also marks it as learned in the save.
            Start();
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.Equal("BattleScene", Engine.CurrentScene);
            Assert.Equal(StageText.LearnLand, GameManager.Instance.PlayerInfo.Stage);
            var saved = UserData.GetUser();
            Assert.True(saved.HasRunningGame && saved.HasLearned);
            Assert.Equal(StageText.LearnLand, UserData.LoadPlayer().Stage);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void NewRun_WithARunningGame_AsksFirst_NoKeepsIt()
        {
            var user = Profile();
            user.HasRunningGame = true;
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.NotNull(Find<BattleConfirmManager>());
            // No must close the confirm panel, keep the running game and create no player; Dwarf
            // and then Yes start a new run at CurseCave.
            Do("click btnNo");
            Assert.Null(Find<BattleConfirmManager>());
            Assert.True(user.HasRunningGame);
            Assert.Null(GameManager.Instance.PlayerInfo);
            Do("click btnDwarf");
            Do("click btnYes");
            Assert.Equal("BattleScene", Engine.CurrentScene);
            Assert.Equal(StageText.CurseCave, GameManager.Instance.PlayerInfo.Stage);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ReadyPanel_BuysAtItsPrice_StartSavesAndLoadsTheBattle()
        {
            // With 100 coins at house level 3, the HP upgrade bought with btnlv1 costs 50 and is
            // saved at once, and the battle then starts at max HP 90 and game level 1.
            var user = Profile(coin: 100, woodHouse: 3);
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.Equal("SelectPlayer", Engine.CurrentScene);
            Do("click BtnHpUp");
            Do("click btnlv1");
            Assert.Equal(50, user.Coin);
            Assert.Equal(50, UserData.GetUser().Coin);
            Do("click BtnStart");
            Assert.Equal("BattleScene", Engine.CurrentScene);
            var player = UserData.LoadPlayer();
            Assert.Equal((90, 1), (player.HpMax, player.CurrentGameLevel));
            Assert.True(UserData.GetUser().HasRunningGame);
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// Each row gives a house level, which upgrade buttons respond (in the order HP, shield,
        /// attack, coin) and the reroll price text, all with 500 coins on hand.
        /// </summary>
        [Theory]
        [InlineData(2, "not BtnHpUp,not BtnShieldUp,not BtnAttackUp,not BtnCoinUp", "50")]
        [InlineData(6, "BtnHpUp,BtnShieldUp,not BtnAttackUp,not BtnCoinUp", "25")]
        [InlineData(8, "BtnHpUp,BtnShieldUp,BtnAttackUp,BtnCoinUp", "25")]
        public void ReadyPanel_UpgradesUnlockAtTheirHouseLevel_RerollPriceDropsAtSix(int houseLv, string offered, string rerollPrice)
        {
            Profile(coin: 500, woodHouse: houseLv);
            Do("click btnStart");
            Do("click btnDwarf");
            Assert.Equal(rerollPrice, Find<BattleReadyScript>().transform.Find("TextBlockRandom").GetComponent<Text>().text);
            Assert.Equal(offered, string.Join(",", new[] { "BtnHpUp", "BtnShieldUp", "BtnAttackUp", "BtnCoinUp" }.Select(Clicked)));
        }

        [Fact]
        public void ReadyPanel_RerollsTheNormalBlocks_AddsARareOne_ThenRefusesWithoutCoins()
        {
            // With 75 coins at house level 1, the reroll costs 50 and leaves 25. The rare block
            // then takes the last 25, so a second reroll is refused.
            var user = Profile(coin: 75, woodHouse: 1);
            Do("click btnStart");
            Do("click btnDwarf");
            Do("click BtnBlockRandom");
            Do("wait 2");
            var player = GameManager.Instance.PlayerInfo;
            Assert.Equal(25, user.Coin);
            // After the reroll, the first characters of the normal blocks' IDs, sorted, must read
            // 2345, each appearing once.
            Assert.Equal("2345", string.Concat(player.NormalBlocks.Select(b => b.BlockID[0]).OrderBy(c => c)));
            Do("click BtnAddBlock");
            Do("wait 2");
            Assert.Equal(0, user.Coin);
            Assert.Contains(player.RareBlocks.Single().BlockID, Global.AllRareBlockList);
            Assert.Equal("not BtnBlockRandom", Clicked("BtnBlockRandom"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ReadyPanel_BlockPreviewLocksThePanelUntilClosed_CloseGivesTheMenuBack()
        {
            Profile(coin: 0, woodHouse: 1);
            Do("click btnStart");
            Do("click btnDwarf");
            Do("click BlockButtons0");
            // BlockButtons0 opens the preview of the first block, here the normal axe, and while
            // the preview is open BtnStart does nothing.
            Assert.Equal(Local.GetBlockText(BlockText.W_NormalAxe), Find<BlockShowManager>().transform.Find("nameText").GetComponent<Text>().text);
            Assert.Equal("not BtnStart", Clicked("BtnStart"));
            Do("click btnClose");
            Assert.Null(Find<BlockShowManager>());
            // btnClose shuts the preview, and BtnClose, with a capital B, closes the ready panel
            // itself; after that the menu's btnBuilding responds again.
            Do("click BtnClose");
            Assert.Equal("btnBuilding", Clicked("btnBuilding"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Buildings_BuildsForCoinsAndSaves_RefusesWhenShort_UnlocksTheBlacksmith()
        {
            // Starting from 110 coins, building the WoodHouse leaves 60 and the Bonfire leaves 10,
            // each saved at level 1; a second WoodHouse build is refused.
            var user = Profile(coin: 110);
            Do("click btnStart");
            Do("click btnBuilding");
            string Names() => string.Join(",", Engine.Live().Where(g => g.name == "name").Select(g => g.GetComponent<Text>().text));
            Assert.Equal("木制小屋,营火", Names());
            Do("click Btn");
            Assert.Equal("BuildingSetScene", Engine.CurrentScene);
            Do("click BtnBuild");
            Assert.Equal(60, user.Coin);
            var saved = UserData.GetUser();
            Assert.Equal((60, 1), (saved.Coin, saved.BuildingList[BuildingType.WoodHouse]));
            Assert.Equal("not BtnBuild", Clicked("BtnBuild"));
            Do("click btnBack");
            Assert.Equal("木制小屋,营火,铁匠铺", Names());
            Do("click Btn 2");
            Do("click BtnBuild");
            saved = UserData.GetUser();
            Assert.Equal((10, 1), (saved.Coin, saved.BuildingList[BuildingType.Bonfire]));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Settings_TogglesAreSaved_MusicFollows_BackToMainMenu()
        {
            Start();
            Assert.True(MainBack.isPlaying);
            Do("click btnSettings");
            Do("click cbMusic");
            Do("click cbEffect");
            Assert.False(MainBack.isPlaying);
            // The saved config must match this JSON exactly, so property order and formatting are
            // part of the check.
            Assert.Equal("{\"NeedMusic\":false,\"NeedSoundEffect\":false}", File.ReadAllText(SaveFile("Config.sav")));
            Do("click btnBack");
            Assert.Equal("MainMenu", Engine.CurrentScene);
            // Returning to the menu must not restart the music while it is off; turning it back on
            // in settings starts it and saves NeedMusic.
            Assert.False(MainBack.isPlaying);
            Do("click btnSettings");
            Do("click cbMusic");
            Assert.True(MainBack.isPlaying);
            Assert.True(UserData.GetConfig().NeedMusic);
        }

        [Fact]
        public void Thanks_AndCollection_GoBack()
        {
            Start();
            Do("click btnThanks");
            Assert.Equal("ThankScene", Engine.CurrentScene);
            Do("click btnback");
            Assert.Equal("MainMenu", Engine.CurrentScene);
            // The collection entry is added in memory before the scene opens, and with that one
            // entry the block list shows only the normal axe name.
            GameManager.Instance.Collection.DwarfBlockList.Add("2-1");
            Do("click btnStart");
            Do("click btnCollection");
            Assert.Equal(Local.GetBlockText(BlockText.W_NormalAxe), Find<CollectionSceneManager>().transform.Find("blockList").GetComponent<Text>().text);
            Do("click btnBack");
            Assert.Equal("SelectPlayer", Engine.CurrentScene);
        }

        [Fact]
        public void Language_TranslatedTextInChineseByDefault_FontFollowsTheLanguage()
        {
            Start();
            Text Label() => GameObject.Find("btnStart").transform.Find("Text").GetComponent<Text>();
            Assert.Equal("开始游戏", Label().text);
            Assert.Same(GameManager.Instance.ChineseFont, Label().font);
            // The language is changed before Start so that the rebuilt menu uses the English font;
            // finally puts Chinese back even if the check fails.
            GameManager.Instance.GameLanguage = Language.English;
            try
            {
                Start();
                Assert.Same(GameManager.Instance.EnglishFont, Label().font);
            }
            finally { GameManager.Instance.GameLanguage = Language.Chinese; }
        }

        [Fact]
        public void Music_MenuAfterItsDelay_BossThenWinInBattle()
        {
            // The menu is opened directly, so the music must still be off at 0.9 seconds and must
            // be playing MenuBackMusic by 1.1 seconds.
            Engine.Open("MainMenu");
            Engine.Run(0.9f);
            Assert.False(MainBack.isPlaying);
            Engine.Run(0.2f);
            Assert.Equal("MenuBackMusic", MainBack.clip.name);
            var user = GameManager.Instance.UserInfo;
            user.HasLearned = true;
            // A run saved in the tutorial's boss area, the player in the top row where the boss comes in.
            var player = UserData.SetNewPlayer(user, PlayerClass.Dwarf);
            player.Stage = StageText.LearnLand;
            player.HasSaved = true;
            UserData.SavePlayerInfo(player);
            UserData.SaveGameStatus(new GameStatusModel { CurrentStageArea = 1, BonfirePos = new Vector2(1, 7) });
            user.HasRunningGame = true;
            UserData.SaveUserInfo(user);
            Start();
            Do("click btnContinue");
            // One link from the bonfire cell 1,7 to 0,7 brings the boss music; two links back to
            // 1,7 then end the battle with WinMusic.
            Do("link 1,7 0,7");
            Assert.Equal("BossBackMusic", MainBack.clip.name);
            Do("link 0,7 1,7");
            Do("link 0,7 1,7");
            Assert.Equal("WinMusic", MainBack.clip.name);
            Assert.Empty(Engine.Errors);
        }

        /// <summary>A run abandoned with the given coins: the result screen's total is those coins.</summary>
        static UserInfoModel Result(int coins)
        {
            // The profile starts with 100 coins, so abandoning with 60 gives the 160 that the ad
            // tests expect.
            var user = Profile(coin: 100);
            Do("click btnStart");
            Do("click btnDwarf");
            GameManager.Instance.PlayerInfo.Coin = coins;
            Do("click Button");
            Do("click btnAbandon");
            Do("click btnYes");
            return user;
        }

        [Fact]
        public void Music_LoseWhenTheRunIsLost()
        {
            Result(0);
            Assert.Equal("LoseMusic", MainBack.clip.name);
        }

        [Theory]
        [InlineData(ADType.UnityAds, "btnReward(Clone)")]
        [InlineData(ADType.Yomob, "btnYomob")]
        public void Ads_NoneReady_NoButtonAndNoBonus(ADType type, string button)
        {
            GameManager.Instance.ADtype = type;
            try
            {
                var user = Result(60);
                Assert.Equal(160, user.Coin);
                Assert.Equal("not " + button, Clicked(button));
                Assert.Equal(160, user.Coin);
                Assert.Empty(Engine.Errors);
            }
            finally { GameManager.Instance.ADtype = ADType.UnityAds; }
        }

        [Theory]
        [InlineData(ShowResult.Finished, 30)]
        [InlineData(ShowResult.Skipped, 15)]
        public void Ads_UnityRewardedAd_BonusReachesTheCoins(ShowResult result, int bonus)
        {
            // An ad is queued before the run and again after the first click, so the refused
            // second click shows that the reward can be taken only once even with an ad ready.
            Advertisement.SetNextAd(result, "rewardedVideo");
            var user = Result(60);
            Do("click btnReward(Clone)");
            Advertisement.SetNextAd(result, "rewardedVideo");
            Assert.Equal("not btnReward(Clone)", Clicked("btnReward(Clone)"));
            // A finished ad adds 30 coins and a skipped one adds 15, both in memory and in the
            // saved profile.
            Assert.Equal(160 + bonus, user.Coin);
            Assert.Equal(160 + bonus, UserData.GetUser().Coin);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Ads_YomobAd_ShowsAndClosesWithoutABonus()
        {
            GameManager.Instance.ADtype = ADType.Yomob;
            try
            {
                // A Yomob ad is queued; after the click the SDK reports no ad left to show, and no
                // coins are added.
                TGSDK.SetNextAd(true);
                var user = Result(60);
                Do("click btnYomob");
                Assert.False(TGSDK.CouldShowAd(Assets.Script.AD.ADManager.YomobScene_GameOver_ID));
                Assert.Equal(160, user.Coin);
                Assert.Empty(Engine.Errors);
            }
            finally { GameManager.Instance.ADtype = ADType.UnityAds; }
        }

        // Components on the scenes
        [Fact]
        public void UIButtonAudio_SoundsOnClick_UnlessSoundEffectsAreOff()
        {
            Start();
            var source = GameObject.Find("btnSettings").GetComponent<AudioSource>();
            Do("click btnSettings");
            // The button plays one one-shot per click; once NeedSoundEffect is off in the config,
            // the button on a restarted menu plays none.
            Assert.Single(source.OneShots);
            GameManager.Instance.Config.NeedSoundEffect = false;
            Start();
            source = GameObject.Find("btnSettings").GetComponent<AudioSource>();
            Do("click btnSettings");
            Assert.Empty(source.OneShots);
        }

        [Fact]
        public void OutLog_ListsLoggedErrorsOnScreen()
        {
            Start();
            Debug.Log("fine");
            Debug.LogError("boom");
            // One engine step lets the on-screen log draw; the error line must appear there, and
            // the plain Log line must not.
            Engine.Step();
            Assert.Contains(GUILayout.Drawn, l => l.StartsWith("Error:boom"));
            Assert.DoesNotContain(GUILayout.Drawn, l => l.Contains("fine"));
        }

        [Fact]
        public void TestManager_ShowsTheDodgeTextAfterItsDelay()
        {
            Engine.Open("MainMenu");
            Engine.Run(2.9f);
            Assert.Null(Find<dodgewoundscript>());
            Engine.Run(0.2f);
            Assert.Equal(Local.GetCommonText(CommonText.Dodge), Find<dodgewoundscript>().transform.Find("dodgeText").GetComponent<Text>().text);
        }
    }
}
