/*
 * Drives the office scene through GameTest's Run text commands. It sets state directly through
 * DataHelper, OfficeUtils and PlayerStateContainer, then reads the saved model back. Most tests
 * first call OpenOffice to mark the office owned and chosen workplaces bought, and that has to
 * happen before the scene change so the scene opens on that state. Orders are taken through the
 * list dialog by TakeOrderFromTheList, which returns the order now held by workplace 1. The tests
 * cover buying the office and workplaces, and taking, completing, cancelling and speeding up
 * orders.
 */
using System;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Utils;
using Xunit;

namespace Tests
{
    public class OfficeTests : GameTest
    {
        /// <summary>
        /// Looks the workplace up by number in the shared container, so reads after a scene action
        /// see the changed state.
        /// </summary>
        private static Workplace Workplace(long number)
        {
            return WorkplacesContainer.GetWorkplace(number);
        }

        /// <summary>
        /// The office owned with the given workplaces, the office scene open.
        /// </summary>
        private void OpenOffice(params long[] workplaces)
        {
            // This is the same flag a purchase sets to 1, so the scene opens as owned instead of
            // offering the office for sale.
            DataHelper.Instance.SetLong("office", 1);
            foreach (long number in workplaces)
            {
                OfficeUtils.SetWorkplacePurchased(Workplace(number), true);
            }
            // The scene change comes last so the office loads with the flag and workplaces already
            // set.
            Run("call CommonScene.ChangeScene Office");
        }

        /// <summary>
        /// The order is read from workplace 1, so callers open the office with that workplace
        /// bought and free.
        /// </summary>
        private Order TakeOrderFromTheList()
        {
            Run("call OfficeScene.ShowWorkspacesListDialog");
            Run("click _takeOrderButton");
            Run("click _takeButton 2");
            return OfficeUtils.GetWorkspaceOrder(Workplace(1));
        }

        [Fact]
        public void BuyingTheOfficeTakes5000()
        {
            // Cash starts at 100, so adding 4900 makes exactly 5000 and the purchase should leave
            // 0.
            PlayerStateContainer.AddCashMoney(4900);
            Run("call CommonScene.ChangeScene Office");

            Run("click _positiveButton");

            Assert.Equal(0, PlayerStateContainer.GetCashMoney());
            Assert.Equal(1, DataHelper.Instance.GetLong("office"));
        }

        [Fact]
        public void BuyOffersWithoutEnoughCashGiveTheNoMoneyDialog()
        {
            // With only the starting 100 in cash, neither the office nor the first workplace can
            // be bought.
            Run("call CommonScene.ChangeScene Office");
            Run("click _positiveButton");
            Assert.Contains("_txtTitle: Not enough money", Run("show"));
            Assert.Equal(0, DataHelper.Instance.GetLong("office"));

            // Closes the refusal, then marks the office owned directly so the workplace purchase
            // dialog can be reached.
            Run("click _neutralButton");
            DataHelper.Instance.SetLong("office", 1);
            Run("call OfficeScene.ShowWorkspacePurchaseDialog");
            Run("click _positiveButton");
            Assert.Contains("_txtTitle: Not enough money", Run("show"));
            Assert.False(Workplace(1).Purchased);
        }

        [Fact]
        public void TakingAnOrderPutsItToWorkAndClosesTheOffer()
        {
            OpenOffice(1);

            Order order = TakeOrderFromTheList();

            string screen = Run("show");
            Assert.Equal(1, order.WorkplaceNumber);
            Assert.False(order.Completed);
            // The offer dialog has closed and the running order's cancel button is on screen.
            Assert.DoesNotContain("NewOrdersListDialog", screen);
            Assert.Contains("_cancelParent/_cancelButton (button)", screen);
        }

        [Fact]
        public void SellingACompletedOrderPaysTheBankAndExp()
        {
            OpenOffice(1);
            Order order = TakeOrderFromTheList();
            // Moving the start back by the whole checked duration makes the order due now; it is
            // saved so the stored copy changes before the list is reopened and redrawn with the
            // complete button.
            order.StartTime -= order.GetCheckedDuration();
            DataHelper.Instance.SaveOrder(order);
            Run("call OfficeScene.ShowWorkspacesListDialog");

            Run("click _completeButton");
            Run("click _positiveButton");

            // The price is paid into the bank, not cash, and the workplace is emptied.
            Assert.Equal(order.Price, PlayerStateContainer.GetBankMoney());
            Assert.Equal(OfficeUtils.GetOrderExp(order), PlayerStateContainer.GetExp());
            Assert.Null(OfficeUtils.GetWorkspaceOrder(Workplace(1)));
            Assert.Contains("Projects done: 1", Run("show"));
        }

        [Fact]
        public void ARunningOrderOffersCancelForHalfItsPrice()
        {
            // The starting 100 plus 900 makes 1000; cancelling costs half the price, e.g. a price
            // of 400 leaves 800, and the bank stays at 0.
            PlayerStateContainer.AddCashMoney(900);
            OpenOffice(1);
            Order order = TakeOrderFromTheList();

            Run("click _cancelButton");
            Assert.Contains("_txtTitle: Cancel order", Run("show"));
            Run("click _positiveButton");

            Assert.Equal(1000 - order.Price / 2, PlayerStateContainer.GetCashMoney());
            Assert.Equal(0, PlayerStateContainer.GetBankMoney());
            Assert.Null(OfficeUtils.GetWorkspaceOrder(Workplace(1)));
        }

        [Fact]
        public void TheVideoMovesTheOrdersStartBackHalfAnHour()
        {
            OpenOffice(1);
            long startTime = TakeOrderFromTheList().StartTime;

            // Watching and confirming the video moves the start 30 minutes back, in ticks, which
            // shortens the time left.
            Run("click _videoButton");
            Run("click _positiveButton");

            Assert.Equal(startTime - TimeSpan.FromMinutes(30).Ticks, OfficeUtils.GetWorkspaceOrder(Workplace(1)).StartTime);
        }

        [Fact]
        public void WorkplacesUnlockInNumberOrder()
        {
            // 100 plus 2900 puts cash at 3000 while no workplace is owned yet.
            PlayerStateContainer.AddCashMoney(2900);
            OpenOffice();
            Assert.True(Workplace(1).Unlocked);
            Assert.False(Workplace(2).Unlocked);

            Run("click BuyWorkplace");
            Run("click _positiveButton");

            Assert.True(Workplace(1).Purchased);
            Assert.True(Workplace(2).Unlocked);
            Assert.False(Workplace(3).Unlocked);
            Assert.Contains("Workplace1: [Office/workplace_1]", Run("show"));
            // Workplace 2 is offered next, at 10000$, and workplace 3 stays locked until 2 is
            // bought.
            Run("click BuyWorkplace");
            Assert.Contains("_txtMessage: Buy a workplace for 10000$?", Run("show"));
        }

        [Fact]
        public void OrdersGoToTheFirstFreeWorkplaceUntilNoneIsFree()
        {
            OpenOffice(1, 2);
            // Fills workplace 1 without the dialogs, so the first free one is 2.
            OfficeUtils.TakeOrderToWork(Workplace(1), OfficeUtils.GetRandomOrder());
            Assert.Equal(2, OfficeUtils.GetFreeWorkspace().Number);

            Run("call SceneDialogs.ShowNewOrdersDialog");
            Run("click _takeButton");
            Assert.NotNull(OfficeUtils.GetWorkspaceOrder(Workplace(2)));

            // Once the dialog has filled workplace 2, none is free and the new-order dialog says
            // so.
            Run("call OfficeScene.ShowNewOrderDialog");
            Assert.Contains("_txtMessage: No free workplace.", Run("show"));
        }
    }
}
