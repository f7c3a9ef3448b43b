/*
 * Checks in-game hints. Closing the opening dialog starts a chain of three room hints, and the
 * third opens the list of room upgrades. ShowHelp reports whether a hint was shown. It refuses
 * while another hint is open and refuses any hint already shown, even after a restart, while a
 * hint refused for being blocked can still show later.
 */
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using net.branovia.developer.View;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HelpTests : GameTest
    {
        [Fact]
        public void TheLookStartsTheRoomsFirstHintsAndTheThirdOpensTheUpgradesList()
        {
            // No hint exists until the opening dialog is closed.
            Assert.Null(Object.FindObjectOfType<HelpView>());

            Run("click _okButton");
            Assert.Contains("_text: " + TextOf("help_1"), Run("show"));
            Run("click HelpView(Clone)");
            Assert.Contains("_text: " + TextOf("help_2"), Run("show"));
            Run("click HelpView(Clone)");
            Assert.Contains("_text: " + TextOf("help_3"), Run("show"));
            // The third hint is left through its pointing hand, not a click on the view. This
            // opens the upgrades list for the room.
            Run("click _clickHand");

            PurchaseItemsListDialog list = Object.FindObjectOfType<PurchaseItemsListDialog>();
            Assert.Equal(PurchaseItemView.SceneType.Room, list.SceneType);
            Assert.Equal(PurchaseItemView.ItemsType.Upgrade, list.ItemsType);
        }

        [Fact]
        public void AHintShowsOnceAndNotWhileAnotherIsOpen()
        {
            HelpScene helpScene = Object.FindObjectOfType<HelpScene>();
            Help closed = null;

            Assert.True(helpScene.ShowHelp(HelpType.HELP_24_SHOP_GREETINGS, help => closed = help));
            // Refused because the greeting hint is still open. A refused hint is not recorded as
            // shown, as the last assertion confirms.
            Assert.False(helpScene.ShowHelp(HelpType.HELP_25_SHOP_PRESS_PRODUCTS, null));
            Player.Stage.Settle();
            Run("click HelpView(Clone)");

            // The callback receives the hint that was closed.
            Assert.Equal(HelpType.HELP_24_SHOP_GREETINGS, closed.Type);
            Assert.False(helpScene.ShowHelp(HelpType.HELP_24_SHOP_GREETINGS, null));
            // Restarting on the same data shows that shown hints are saved: the greeting stays
            // refused, while the hint blocked earlier can now show.
            Restart();
            Assert.False(Object.FindObjectOfType<HelpScene>().ShowHelp(HelpType.HELP_24_SHOP_GREETINGS, null));
            Assert.True(Object.FindObjectOfType<HelpScene>().ShowHelp(HelpType.HELP_25_SHOP_PRESS_PRODUCTS, null));
        }

        /// <summary>
        /// Looks the key up in the loaded texts, so the assertions hold for whatever locale the
        /// game has started in.
        /// </summary>
        private static string TextOf(string key)
        {
            return net.branovia.developer.Helpers.TextHelper.GetText(key);
        }
    }
}
