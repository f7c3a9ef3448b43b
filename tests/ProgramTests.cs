/*
 * Exercises program writing in the room. Each keyboard press adds the coding speed to the current
 * app or game and wears the player down, and a finished program leads to selling, auctioning or
 * publishing. Each test starts with the opening dialog dismissed and the first table and PC
 * upgrades active, then sets up programs through DataHelper. Write and CompleteApp set progress
 * directly and save it, so a single press after RoomScene.StartWriteProgramm finishes the program.
 * Progress is checked against a stored hash, so direct changes go through AppendProgress and not
 * the Progress setter.
 */
using System;
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer;
using net.branovia.developer.Dialogs;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Utils;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ProgramTests : GameTest
    {
        public ProgramTests()
        {
            // Dismisses the dialog a new game opens with.
            Run("click _okButton");
            UpgradeUtils.ActivateUpgrade(UpgradeType.ROOM1_TABLE_1);
            UpgradeUtils.ActivateUpgrade(UpgradeType.ROOM1_PC_1);
        }

        [Fact]
        public void EachPressWritesCodeAtTheCodingSpeedAndWearsThePlayerOut()
        {
            // Starting a program asks for a type and a name, and the app button picks an app.
            Run("call RoomScene.StartWriteProgramm");
            Run("type _nameInput Calculator");
            Run("click _appButton");
            Run("click _keyboardButton");

            App app = DataHelper.Instance.GetApps().Single();
            Assert.Equal("Calculator", app.Name);
            Assert.Equal(ProgrammUtils.GetCodingSpeed(), app.Progress);
            // One press moves progress by the coding speed; the bar reads 8/629 at the speed of 8
            // this setup gives.
            Assert.Contains("_progressBar/_text: 8/629", Run("show"));
            Assert.NotEmpty(UnityEngine.Object.FindObjectOfType<net.branovia.developer.View.PcCoderScript>().GetComponentInChildren<UnityEngine.UI.Text>().text);
            // Energy falls from 5000 by the per-click constant, and food and health also drop
            // below 5000.
            Assert.Equal(5000 - Constants.EnergyPerProgrammClick, PlayerStateContainer.GetEnergy());
            Assert.True(PlayerStateContainer.GetFood() < 5000 && PlayerStateContainer.GetHealth() < 5000);

            // Leaves the app one point short of its size; a press of 8 at 628/629 ends at 629
            // because progress is held at the size, and the completion dialog opens.
            Write(app, app.GetSize() - app.Progress - 1);
            Run("click _keyboardButton");
            Assert.Equal(app.GetSize(), app.Progress);
            Assert.Contains("dialogs: AppCompleteDialog(Clone)", Run("show"));
        }

        [Fact]
        public void SellingAnAppPaysItsPriceTeachesItsExpAndBooksTheTax()
        {
            App app = CompleteApp();

            Run("click _sellButton");

            Assert.Equal(1, app.Sold);
            // Cash starts at 100; the tax is 13% of the price rounded toward zero, e.g. a price of
            // 1005 books 130.
            Assert.Equal(100 + ProgrammUtils.GetAppPrice(app), PlayerStateContainer.GetCashMoney());
            Assert.Equal(ProgrammUtils.GetProgrammExp(app), PlayerStateContainer.GetExp());
            Assert.Equal((long) Math.Round(ProgrammUtils.GetAppPrice(app) * 0.13, 0, MidpointRounding.ToZero), TaxUtils.GetTax());
        }

        [Fact]
        public void AFinishedAppLeftUnsoldIsOfferedAgainAfterARestartAndPaysOnce()
        {
            CompleteApp();
            // Restart reloads from the save, so the finished but unsold app is still stored.
            Restart();

            Run("call RoomScene.StartWriteProgramm");
            Assert.Contains("dialogs: AppCompleteDialog(Clone)", Run("show"));
            Run("click _sellButton");

            App app = DataHelper.Instance.GetApps().Single();
            Assert.Equal(1, app.Sold);
            Assert.Equal(100 + ProgrammUtils.GetAppPrice(app), PlayerStateContainer.GetCashMoney());
            // Once the app is sold, starting a program asks for a type again instead of offering
            // the app.
            Run("call RoomScene.StartWriteProgramm");
            Assert.Contains("dialogs: ProgrammTypeDialog(Clone)", Run("show"));
        }

        [Fact]
        public void AnAuctionSellsAtTheBidReachedWhenTheTimeIsUp()
        {
            App app = CompleteApp();
            Run("click _auctionButton");
            Run("click _runButton");
            // The clock shows 09.5 soon after the run starts; waiting 31 s lets it run out before
            // the run button is pressed again.
            Run("wait 0.3");
            Assert.Contains("_timeText: 09.5", Run("show"));
            Run("wait 31");

            Run("click _runButton");

            Assert.Equal(1, app.Sold);
            // The sale price is at least a tenth of the listed price, it is paid in cash on top of
            // the starting 100, and the auction dialog closes.
            Assert.True(app.SellPrice >= (long) (ProgrammUtils.GetAppPrice(app) * 0.1f));
            Assert.Equal(100 + app.SellPrice, PlayerStateContainer.GetCashMoney());
            Assert.Null(UnityEngine.Object.FindObjectOfType<AppAuctionDialog>());
        }

        [Fact]
        public void AFinishedGameIsPublishedAndPaysAtEachPayoutTime()
        {
            Game game = new Game("Snake", 0, string.Empty, 0);
            DataHelper.Instance.SaveGame(game);
            // Leaves the game one point short, so the press below finishes and publishes it with a
            // date.
            Write(game, game.GetSize() - 1);
            Run("call RoomScene.StartWriteProgramm");
            Run("click _keyboardButton");

            Assert.Equal(1, game.Published);
            Assert.NotEmpty(game.Date);
            Run("wait 1");
            // Publishing schedules the next payout in the future, so nothing is paid yet.
            Assert.True(ProgrammUtils.GetEarnByGameTicksTime() > DateTime.UtcNow.Ticks);
            Assert.Equal(100, PlayerStateContainer.GetCashMoney());

            // A payout time one tick in the past makes the next second pay the game's earnings
            // once and schedule the following payout.
            DataHelper.Instance.SetLong("earn_by_games_time", DateTime.UtcNow.Ticks - 1);
            Run("wait 1");
            Assert.Equal(100 + ProgrammUtils.GetGameEarnings(game), PlayerStateContainer.GetCashMoney());
            Assert.True(ProgrammUtils.GetEarnByGameTicksTime() > DateTime.UtcNow.Ticks);
        }

        [Fact]
        public void AWatchedVideoTurnsTheAutoClickerOnUntilItsTimeRunsOut()
        {
            DataHelper.Instance.SaveApp(new App("Chat", 0, 0, 0));
            Run("call RoomScene.StartWriteProgramm");

            // Five seconds of the auto clicker add at least 20 presses' worth of progress.
            Run("click _videoButton");
            Run("wait 5");

            long progress = DataHelper.Instance.GetApps().Single().Progress;
            Assert.True(progress >= 20 * ProgrammUtils.GetCodingSpeed());
            // Moving the played time 1,200,000,000 ticks (120 s) back leaves progress unchanged a
            // second later, so the clicker has stopped.
            DataHelper.Instance.SetLong("video_played_time", DateTime.UtcNow.Ticks - 1200000000);
            Run("wait 1");
            Assert.Equal(progress, DataHelper.Instance.GetApps().Single().Progress);
        }

        [Fact]
        public void CodingWithNoHealthLeftEndsInHospital()
        {
            DataHelper.Instance.SaveApp(new App("Chat", 0, 0, 0));
            // Leaves 1 of 5000 health; the press sends the player to hospital, which restores max
            // health for the hospital price, taken from the starting 100.
            PlayerStateContainer.AddHealth(-4999);
            Run("call RoomScene.StartWriteProgramm");

            Run("click _keyboardButton");

            Assert.Equal(PlayerStateContainer.GetMaxHealth(), PlayerStateContainer.GetHealth());
            Assert.Equal(100 - RecreationUtils.GetHospitalizePrice(), PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void ATamperedProgressThrowsAndStartsOver()
        {
            App app = new App("Chat", 0, 0, 0);
            DataHelper.Instance.SaveApp(app);
            // After one append from 0, the hash covers "App_", the id and the new progress of 10.
            app.AppendProgress(10);
            Assert.Equal(HashHelper.GetHash("App_" + app.Id + "_10"), app.ProgressHash);

            // Setting Progress skips the hash, so the next append finds a mismatch, throws and
            // resets progress to 0.
            app.Progress = 500;

            Assert.Throws<SystemException>(() => app.AppendProgress(10));
            Assert.Equal(0, app.Progress);
        }

        /// <summary>
        /// Appends through the hashed path and saves, so the stored program matches the object.
        /// </summary>
        private static void Write(Programm programm, long progress)
        {
            programm.AppendProgress(progress);
            DataHelper.Instance.SaveProgramm(programm);
        }

        /// <summary>
        /// Leaves the completion dialog open for the caller with cash still at 100.
        /// </summary>
        private App CompleteApp()
        {
            App app = new App("Chat", 0, 0, 0);
            DataHelper.Instance.SaveApp(app);
            Write(app, app.GetSize() - 1);
            Run("call RoomScene.StartWriteProgramm");
            Run("click _keyboardButton");
            return app;
        }
    }
}
