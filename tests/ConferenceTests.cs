/*
 * Checks the conference scene, covering medal, cup and listening events, the entry price check and
 * the hint that leads there from the room. Each test first closes the dialog a new game opens,
 * then enters the Conference scene. Enter sets the cash to an exact amount before running the
 * first event of a list. The figures asserted show a medal entry price of 125, a reward of 250 in
 * cash, 300 experience and 15 popularity.
 */
using Helpers;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using Xunit;

namespace Tests
{
    public class ConferenceTests : GameTest
    {
        public ConferenceTests()
        {
            // A new game opens a dialog first. It must be closed before other screens take clicks.
            Run("click _okButton");
            Run("call CommonScene.ChangeScene Conference");
        }

        /// <summary>
        /// Opens the list of that kind with the given cash and enters its first event.
        /// </summary>
        private void Enter(string kind, long cash)
        {
            // Adds the difference between the wanted and the current cash, so the cash ends
            // exactly at the given amount. For example, 100 held and 200 wanted adds 100, while
            // 100 held and 124 wanted adds 24.
            PlayerStateContainer.AddCashMoney(cash - PlayerStateContainer.GetCashMoney());
            Run("click " + kind);
            Run("click _runButton");
        }

        [Fact]
        public void WonMedalCompetitionPaysTheRewardsAndPutsTheMedalInTheRoom()
        {
            // Before the win, the cactus upgrade has a conference requirement. Winning must remove
            // it.
            Assert.NotNull(ReqConfCompetitionContainer.Get(UpgradeType.ROOM1_CACTUS));
            Enter("MedalCompetition", 200);
            Run("click _keyboardButton");
            string table = Run("show");
            // The results table lists the player's own row first, and a cloned row shows a
            // competitor's figure.
            Assert.Contains("_resultTextsList/_itemSample/_texts0: You", table);
            Assert.Contains("_resultTextsList/_itemSample(Clone)/_texts1: 20.", table);
            // 205 clicks, with 0.05 seconds of game time after each, are enough to win before the
            // event's time runs out.
            for (int i = 0; i < 205; i++)
            {
                Run("click _keyboardButton");
                Run("wait 0.05");
            }

            string screen = Run("show");
            Assert.Contains("dialogs: LevelUpDialog(Clone), WinDialog(Clone)", screen);
            Assert.Contains("_moneyText: +250$", screen);
            // The entry price of 125 is taken at the start and the reward of 250 is paid on the
            // win.
            Assert.Equal(200 - 125 + 250, PlayerStateContainer.GetCashMoney());
            Assert.Equal(300, PlayerStateContainer.GetExp());
            Assert.Equal(15, PlayerStateContainer.GetPopularity());
            Assert.Null(ReqConfCompetitionContainer.Get(UpgradeType.ROOM1_CACTUS));
            // The win dialog stays open until its animation end is reported. This call reports
            // that end by hand.
            Run("call WinBoxAnimListener.OnAnimationEnded");
            Assert.DoesNotContain("WinDialog", Run("show"));
            Run("call CommonScene.ChangeScene Room1");
            Assert.Contains("ROOM1_MEDAL_1: [Upgrades/room1_medal_1]", Run("show"));
        }

        [Fact]
        public void LostCompetitionOnlyTakesThePrice()
        {
            Enter("MedalCompetition", 200);
            Run("click _keyboardButton");
            // After one click and 31 seconds, the time runs out. No result dialog stays open and
            // only the entry price is gone.
            Run("wait 31");

            // Carriage returns are removed, so the check matches an empty list of dialogs on any
            // line ending.
            Assert.Contains("dialogs: \n", Run("show").Replace("\r", string.Empty));
            Assert.Equal(200 - 125, PlayerStateContainer.GetCashMoney());
            Assert.Equal(0, PlayerStateContainer.GetExp());
            Assert.False(UpgradeUtils.IsUpgradePurchased(UpgradeType.ROOM1_MEDAL_1));
        }

        [Fact]
        public void CupCompetitionEndsOnThe300thClick()
        {
            Enter("CupCompetition", 1000);
            Run("click _keyboardButton");
            // After the opening click and 299 more, the counter shows 1 left. So the opening click
            // is not among the 300, and the next click is the 300th.
            for (int i = 0; i < 299; i++)
            {
                Run("click _keyboardButton");
            }
            // The trailing newline keeps a longer count that starts with 1, such as 10, from
            // matching.
            Assert.Contains("_clicksText: 1\n", Run("show").Replace("\r", string.Empty));

            Run("click _keyboardButton");
            Assert.Contains("WinDialog(Clone)", Run("show"));
            Assert.True(UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_CUP_1));
        }

        [Fact]
        public void ListenConferenceCaughtCodeWordWinsTheBadge()
        {
            // Code words fall at random, some runs bring none; this seed brings some.
            UnityEngine.Random.InitState(1);
            Enter("ListenConf", 100);
            Run("click _keyboardButton");
            // Polls at most 200 times, 0.2 seconds apart, which is 40 seconds of game time. It
            // stops as soon as the listening dialog closes and clicks only while the code word is
            // on screen.
            for (int i = 0; i < 200; i++)
            {
                string screen = Run("show");
                if (!screen.Contains("ConferenceListenDialog"))
                {
                    break;
                }
                if (screen.Contains("B / R / A / N / O / V / I / A"))
                {
                    Run("click _keyboardButton");
                }
                Run("wait 0.2");
            }

            Assert.Contains("WinDialog(Clone)", Run("show"));
            Assert.True(UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_BADGE_1));
        }

        [Fact]
        public void EnteringWithoutTheEntryPriceShowsTheNoMoneyDialog()
        {
            // 124 is one below the entry price of 125. The event must not start, and the cash must
            // stay untouched.
            Enter("MedalCompetition", 124);

            Assert.Contains("_txtTitle: Not enough money", Run("show"));
            Assert.Equal(124, PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void NextUpgradeAwaitingAConferenceOffersToGoThere()
        {
            Run("call CommonScene.ChangeScene Room1");
            // Marks these six room upgrades as bought, so that the next upgrade is one that needs
            // a conference.
            foreach (UpgradeType upgradeType in new[] { UpgradeType.ROOM1_BOOKCASE_1, UpgradeType.ROOM1_PHONE_1, UpgradeType.ROOM1_FRIDGE_1, UpgradeType.ROOM1_BOOKS_1, UpgradeType.ROOM1_FLOPPY, UpgradeType.ROOM1_BOOKS_2 })
            {
                UpgradeUtils.SetUpgradePurchased(upgradeType);
            }
            // The room reacts only to the change message. The short wait lets it show the hint
            // before the screen is read.
            Messenger.Broadcast(net.branovia.developer.Constants.MessageUpgradesChanged);
            Run("wait 0.1");
            Assert.Contains("win a conference or contest", Run("show"));
            Run("click _positiveButton");
            // The screen dump begins with the active scene's name, so this confirms the move to
            // the Conference scene.
            Assert.StartsWith("scene Conference", Run("show"));
        }
    }
}
