/*
 * Checks the menu, the stats dialog and the services behind them. Each test first closes the
 * dialog a new game opens. Billing is one static plug-in object shared by every test, so a test
 * that makes it answer paid leaves it that way until Dispose resets it. The figures used rest on a
 * new player starting with 100 in cash.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        public MenuTests()
        {
            Run("click _okButton");
        }

        /// <summary>
        /// Turning paid answers off also clears the plug-in's purchased list. Without this, a
        /// purchase made by one test would carry into the next.
        /// </summary>
        public override void Dispose()
        {
            NPBinding.Billing.TestAnswersPaid(false);
            base.Dispose();
        }

        private static bool MusicPlaying()
        {
            // Music counts as playing when the music player's audio source reports it.
            return MusicPlayer.Instance.GetComponent<AudioSource>().isPlaying;
        }

        [Fact]
        public void MenuShowsTodaysGameDate()
        {
            Run("call SceneDialogs.ShowMenuDialog");

            // The date is formatted in English with the full month name, for example 05 March
            // 2024.
            Assert.Contains("_dateTimeText: " + TimeUtils.GetGameDateTime().ToString("dd MMMM yyyy", new CultureInfo("en")), Run("show"));
        }

        [Fact]
        public void SoundAndMusicOffStayOffAfterRestartAndMusicStops()
        {
            Assert.True(MusicPlaying());
            Run("call SceneDialogs.ShowMenuDialog");
            Run("click _soundButton/_button");
            Run("click _musicButton/_button");
            Assert.False(MusicPlaying());

            // Restarting on the same data shows that both settings were saved and that music stays
            // stopped at start. The next click turns it back on.
            Restart();
            Run("call SceneDialogs.ShowMenuDialog");

            Assert.False(SoundPlayer.Instance.IsEnabled());
            Assert.False(MusicPlaying());
            Assert.Contains("_musicButton/_uncheckedImage", Run("show"));
            Run("click _musicButton/_button");
            Assert.True(MusicPlaying());
        }

        [Fact]
        public void GoldPcToggleShowsOnlyAfterPcPurchase()
        {
            Run("call SceneDialogs.ShowMenuDialog");
            Assert.DoesNotContain("_goldItemButton", Run("show"));

            // The plug-in answers unpaid by default. From here on, a purchase succeeds and is
            // recorded as bought.
            NPBinding.Billing.TestAnswersPaid(true);
            Run("click _premShopButton");
            Run("click _itemSample/_button");
            Run("click _neutralButton");
            Run("call SceneDialogs.ShowMenuDialog");

            // The first shop item is the Keyboard purchase. Once it is bought, the menu shows the
            // gold item toggle.
            Assert.True(PremPurchaseUtils.IsPurchased(PremPurchaseType.Keyboard));
            Assert.Contains("_goldItemButton/_button", Run("show"));
        }

        [Fact]
        public void LoadBringsBackTheSavedState()
        {
            // The save holds 100 + 400 = 500. Taking 300 leaves 200, and loading must bring back
            // 500.
            PlayerStateContainer.AddCashMoney(400);
            Run("call SceneDialogs.ShowMenuDialog");
            Run("click _saveButton");
            Run("click _neutralButton");
            PlayerStateContainer.AddCashMoney(-300);

            Run("click _loadButton");

            Assert.Contains("Game loaded.", Run("show"));
            Assert.Equal(500, PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void LoadWithoutSaveShowsErrorAndChangesNothing()
        {
            // With no save in this fresh data folder, loading fails, and the cash stays at 500.
            PlayerStateContainer.AddCashMoney(400);
            Run("call SceneDialogs.ShowMenuDialog");
            Run("click _loadButton");

            Assert.Contains("Could not load the game.", Run("show"));
            Assert.Equal(500, PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void ResetMakesANewPlayerThatSkipsTheLookDialog()
        {
            PlayerStateContainer.AddCashMoney(400);
            PlayerViewUtils.SetPlayerName("Ada");
            Run("call SceneDialogs.ShowMenuDialog");
            Run("click _resetProgressButton");
            Run("click _positiveButton");

            // The reset brings back a new player's 100 in cash and an empty name.
            Assert.Equal(100, PlayerStateContainer.GetCashMoney());
            Assert.Equal(string.Empty, PlayerViewUtils.GetPlayerName());
            Restart();
            // After the reset and a restart, the opening look dialog is not shown again.
            Assert.DoesNotContain("PlayerViewDialog", Run("show"));
        }

        [Fact]
        public void UnpaidPremPurchaseShowsErrorAndBuysNothing()
        {
            Run("call SceneDialogs.ShowMenuDialog");
            Run("click _buyPremButton");

            // The message carries the plug-in's own error text from the failed transaction.
            Assert.Contains("Purchase failed: " + Billing.UnpaidError, Run("show"));
            Assert.False(PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem));
        }

        [Fact]
        public void EachShopClickMakesOnePurchaseAttempt()
        {
            Run("call CommonScene.ShowPremPurchasesDialog");
            Run("click _itemSample/_button");
            Run("click _itemSample/_button");

            // Two clicks must produce two failure messages, not one or three.
            Assert.Equal(2, Regex.Matches(Run("show"), "Purchase failed").Count);
        }

        [Fact]
        public void ServicesRunWithoutErrorAndASoldAppReportsItsAchievement()
        {
            Run("call SceneDialogs.ShowMenuDialog");
            Run("click _servicesButton");
            Run("click _neutralButton");
            Run("click _achievsButton");
            Run("click _leaderboardsButton");
            // The stub signs in at once and keeps the session, so no connection error may appear.
            Assert.DoesNotContain("Could not connect", Run("show"));

            Object.FindObjectOfType<SceneDialogs>().ShowAppCompleteDialog(null, new App("Tool", 1000, 0, 0));
            Run("wait 0.1");
            // Selling the finished app reports its achievement to the stub service.
            Run("click _sellButton");

            IAchievement[] achievements = null;
            // The stub calls back at once, so the array is filled before the assertion. Single
            // fails unless exactly one achievement was reported, and its progress must be 100.
            Social.LoadAchievements(list => achievements = list);
            Assert.Equal(100, achievements.Single().percentCompleted);
        }

        [Fact]
        public void StatsShowLevelBonusesEarningsAndBars()
        {
            Run("call SceneDialogs.ShowStatsDialog");
            string screen = Run("show");

            // A new player is at level 0, with no computer, no games or apps, 100 in cash and full
            // health of 5/5.
            Assert.Contains("_levelText: Level 0", screen);
            Assert.Contains("_texts0: No computer yet", screen);
            Assert.Contains("_gamesSumValue: 0", screen);
            Assert.Contains("_appsSumValue: 0", screen);
            Assert.Contains("_moneyBar/_text: 100$", screen);
            Assert.Contains("_healthBar/_text: 5/5", screen);
        }

        [Fact]
        public void SavedLookShowsInStatsAndCostsEnergyOnlyWhenChanged()
        {
            long energy = PlayerStateContainer.GetEnergy();
            Run("call SceneDialogs.ShowStatsDialog");
            // Opening the look dialog and confirming without any change must cost no energy.
            Run("click _playerBack");
            Run("click _okButton");
            Assert.Equal(energy, PlayerStateContainer.GetEnergy());

            Run("click _playerBack");
            Run("click _nextFaceButton");
            Run("click _nextBackButton");
            Run("type _nameInput Ada");
            Run("click _okButton");

            string screen = Run("show");
            // One "next" click from the first face and the first background gives the entries at
            // index 1.
            Assert.Contains("_playerIcon: [PlayerView/" + PlayerViewUtils.PlayerIcons[1] + "]", screen);
            Assert.Contains("_playerBack: [PlayerView/" + PlayerViewUtils.PlayerBacks[1] + "]", screen);
            Assert.Contains("_playerName: Ada", screen);
            // Changing the look costs 50 energy.
            Assert.Equal(energy - 50, PlayerStateContainer.GetEnergy());
        }

        [Fact]
        public void ActionSliderOpensFoodAndCollapses()
        {
            Run("click _actionActionSlider/_button");
            Run("click Food");

            string screen = Run("show");
            Assert.Contains("_titleText: Food", screen);
            // Choosing Food opens its screen and collapses the slider, so the Food entry is gone
            // from its content.
            Assert.DoesNotContain("_content/Food", screen);
        }
    }
}
