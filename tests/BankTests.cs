/*
 * Runs the bank scene through player commands and checks the cash, bank and tax balances that
 * follow. The asserted figures show a new player holds 100 in cash and that tax is booked at 13%
 * of money earned: 1000 gives 130 and 900 gives 117. A deposit gains 75 on 1000 over 45 days.
 */
using System;
using Helpers;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using Xunit;

namespace Tests
{
    public class BankTests : GameTest
    {
        /// <summary>
        /// The saved key that holds the deposit time in game ticks. Tests write it directly to age
        /// a deposit, or to date it in the future, without waiting.
        /// </summary>
        private const string DepositDate = "player_state_deposit_date";

        /// <summary>
        /// Every test here starts inside the Bank scene, so its clicks reach the bank screen's
        /// buttons.
        /// </summary>
        public BankTests()
        {
            Run("call CommonScene.ChangeScene Bank");
        }

        /// <summary>
        /// Sends the same click the given number of times. Each click is still checked for logged
        /// errors by Run.
        /// </summary>
        private void Click(string name, int times)
        {
            for (int i = 0; i < times; i++)
            {
                Run("click " + name);
            }
        }

        [Fact]
        public void DepositMovesTheChosenCashToTheBank()
        {
            Run("click Deposit");
            Run("click _topUpButton");
            // The final balances show that these steps leave 50 of the starting 100 chosen for
            // deposit.
            Click("_lessButton", 11);
            Run("click _moreButton");
            Run("click _completeButton");

            Assert.Equal(50, PlayerStateContainer.GetCashMoney());
            Assert.Equal(50, PlayerStateContainer.GetBankMoney());
        }

        [Fact]
        public void DepositWithNoCashMovesNothing()
        {
            // Empties the starting 100 of cash, so the "more" click has nothing to add and the
            // chosen value stays at 0$.
            PlayerStateContainer.AddCashMoney(-100);
            Run("click Deposit");
            Run("click _topUpButton");
            Run("click _moreButton");

            Assert.Contains("_valueText: 0$", Run("show"));
            Run("click _completeButton");
            Assert.Equal(0, PlayerStateContainer.GetCashMoney());
            Assert.Equal(0, PlayerStateContainer.GetBankMoney());
        }

        [Fact]
        public void WithdrawMovesMoneyToCashAndBooksItsTax()
        {
            // The bank holds 1000 and the cash holds 100. Two "less" clicks leave 900 to withdraw,
            // giving 1000 in cash, 100 in the bank and a tax of 117 (13% of 900).
            PlayerStateContainer.AddBankMoney(1000);
            Run("click Deposit");
            Run("click _withdrawButton");
            Click("_lessButton", 2);
            Run("click _withdrawButton");

            Assert.Equal(1000, PlayerStateContainer.GetCashMoney());
            Assert.Equal(100, PlayerStateContainer.GetBankMoney());
            Assert.Equal(117, TaxUtils.GetTax());
        }

        [Fact]
        public void PayingTheTaxTakesTheDueFromCash()
        {
            // Earning 1000 books a tax of 130. Cash becomes 100 + 900 = 1000, so paying leaves 870
            // and clears the due.
            TaxUtils.OnEarnMoney(1000);
            PlayerStateContainer.AddCashMoney(900);
            Run("click Tax");

            Assert.Contains("_taxText: 130$", Run("show"));
            Assert.True(HelpUtils.IsHelpShown(HelpType.HELP_42_TAX_OPENED));
            Run("click _payButton");
            Assert.Equal(870, PlayerStateContainer.GetCashMoney());
            Assert.Equal(0, TaxUtils.GetTax());
        }

        [Fact]
        public void TaxOverCashShowsNotEnoughMoneyAndKeepsTheDue()
        {
            // Only the starting 100 is in cash, which is below the 130 due, so the payment is
            // refused and both values stay as they were.
            TaxUtils.OnEarnMoney(1000);
            Run("click Tax");
            Run("click _payButton");

            Assert.Contains("Not enough money", Run("show"));
            Assert.Equal(100, PlayerStateContainer.GetCashMoney());
            Assert.Equal(130, TaxUtils.GetTax());
        }

        [Fact]
        public void InfoAddsInterestForOneAndAHalfMonths()
        {
            PlayerStateContainer.AddBankMoney(1000);
            // Dates the deposit 45 days back. The account then shows 1000 + 75, which is 50 for
            // each of the one and a half months.
            DataHelper.Instance.SetLong(DepositDate, TimeUtils.GetGameTicks() - 45 * TimeSpan.TicksPerDay);
            Run("click Info");

            Assert.Contains("_accountText: 1075$", Run("show"));
            Assert.Equal(1075, PlayerStateContainer.GetBankMoney());
        }

        [Fact]
        public void SavedDateLaterThanTheClockGivesNoLoss()
        {
            PlayerStateContainer.AddBankMoney(1000);
            // A deposit dated 45 days after the game clock must not give a negative interest. The
            // return value and the stored balance both stay at 1000.
            DataHelper.Instance.SetLong(DepositDate, TimeUtils.GetGameTicks() + 45 * TimeSpan.TicksPerDay);

            Assert.Equal(1000, DepositUtils.AddDepositPercents(true));
            Assert.Equal(1000, PlayerStateContainer.GetBankMoney());
        }
    }
}
