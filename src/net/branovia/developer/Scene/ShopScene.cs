/*
 * Runs the shop's tutorial hints and opens its purchase dialogs. On start, a chain of hints is
 * tried in order, each gated by cash, earlier hints or purchases, and the chain stops at the first
 * one ShowHelp reports as shown. Closing a hint calls OnHelpClosed, which opens the matching
 * purchase dialog or shows the next hint, so hints and dialogs take turns. The three dialog
 * methods each pass a filtered item list to the scene's SceneDialogs.
 */
using UnityEngine;
using System.Linq;
using net.branovia.developer.Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using Helpers;

namespace net.branovia.developer.Scene {
    /// <summary>
    /// Hints come from a HelpScene found on this object or its parents; purchase dialogs come from
    /// the first SceneDialogs in the scene.
    /// </summary>
    public class ShopScene : MonoBehaviour {
        /// <summary>
        /// Each step runs only while showedHelp is false, so at most one hint opens per start.
        /// Example: greeting already seen (ShowHelp returns false) and cash 8, so 8 &gt; 5 and the
        /// products hint is tried.
        /// </summary>
        void Start() {
            bool showedHelp = GetComponent<HelpScene>().ShowHelp(HelpType.HELP_24_SHOP_GREETINGS, OnHelpClosed);
            // The comparison is strict, so with exactly 5 cash the products hint is skipped.
            if (!showedHelp && PlayerStateContainer.GetCashMoney() > 5) {
                showedHelp = GetComponent<HelpScene>().ShowHelp(HelpType.HELP_25_SHOP_PRESS_PRODUCTS, OnHelpClosed);
            }
            // Upgrades are hinted only after the buy-food hint has been seen and cash is above 10.
            if (!showedHelp && HelpUtils.IsHelpShown(HelpType.HELP_26_SHOP_BUY_FOOD) && PlayerStateContainer.GetCashMoney() > 10) {
                showedHelp = GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_27_SHOP_PRESS_UPGRADES, OnHelpClosed);
            }
            // Uses a purchase of the first bookcase upgrade as proof that the upgrades step is
            // done.
            if (!showedHelp && HelpUtils.IsHelpShown(HelpType.HELP_27_SHOP_PRESS_UPGRADES) && UpgradeUtils.IsUpgradePurchased(UpgradeType.ROOM1_BOOKCASE_1)) {
                showedHelp = GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_28_SHOP_BOOKCASE_PURCHASED, OnHelpClosed);
            }
            // Once the bookcase hint has been seen, the PC-upgrades hint is offered.
            if (!showedHelp && HelpUtils.IsHelpShown(HelpType.HELP_28_SHOP_BOOKCASE_PURCHASED)) {
                showedHelp = GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_29_SHOP_PRESS_PC_UPGRADES, OnHelpClosed);
            }
            if (!showedHelp && HelpUtils.IsHelpShown(HelpType.HELP_28_SHOP_BOOKCASE_PURCHASED)) {
                showedHelp = GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_29_SHOP_PRESS_PC_UPGRADES, OnHelpClosed);
            }
        }

        /// <summary>
        /// Runs each shop hint's follow-up step when that hint closes; the switch covers only the
        /// shop's hint types.
        /// </summary>
        public void OnHelpClosed(Help help) {
            switch (help.Type) {
                case HelpType.HELP_24_SHOP_GREETINGS:
                    // Cash is checked again because the greeting can be closed while cash is still
                    // 5 or less, and then the products hint waits.
                    if (PlayerStateContainer.GetCashMoney() > 5) {
                        GetComponent<HelpScene>().ShowHelp(HelpType.HELP_25_SHOP_PRESS_PRODUCTS, OnHelpClosed);
                    }
                    break;
                case HelpType.HELP_25_SHOP_PRESS_PRODUCTS:
                    ShowFoodDialog();
                    break;
                case HelpType.HELP_27_SHOP_PRESS_UPGRADES:
                    ShowUpgradesDialog();
                    break;
                case HelpType.HELP_28_SHOP_BOOKCASE_PURCHASED:
                    // Clears conflicting dialogs before the PC-upgrades hint opens, so that hint
                    // isn't shown on top of another dialog.
                    FindObjectOfType<SceneDialogs>().DialogContainer.HideConflictingDialogs();
                    GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_29_SHOP_PRESS_PC_UPGRADES, OnHelpClosed);
                    break;
                case HelpType.HELP_29_SHOP_PRESS_PC_UPGRADES:
                    ShowPcUpgradesDialog();
                    break;
                // Hints not listed here need no follow-up.
                default:
                    break;
            }
        }

        /// <summary>
        /// Lists the upgrades of the current room without ROOM1_TABLE_1. When the dialog hides, it
        /// checks for the first bookcase and, if found, shows the bookcase hint, which continues
        /// the chain in OnHelpClosed.
        /// </summary>
        public void ShowUpgradesDialog() {
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<Upgrade>(PurchaseItemView.SceneType.Shop, 
                                                                              PurchaseItemView.ItemsType.Upgrade, 
                                                                              UpgradesContainer.GetUpgrades(RoomsContainer.GetRoom(UpgradeUtils.GetCurrentRoom().Type).UpgradeTypes)
                                                                                          .Where((item) => (item.UpgradeType != UpgradeType.ROOM1_TABLE_1)),
                                                                              (dialog) => {
                                                                                  if (HelpUtils.IsHelpShown(HelpType.HELP_27_SHOP_PRESS_UPGRADES) 
                                                                                      && UpgradeUtils.IsUpgradePurchased(UpgradeType.ROOM1_BOOKCASE_1)) {
                                                                                      GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_28_SHOP_BOOKCASE_PURCHASED, OnHelpClosed);
                                                                                  }
                                                                              });

            
        }

        /// <summary>
        /// Items that aren't Upgrade objects always pass the filter; of the upgrades, only
        /// ROOM1_PC_1 is dropped. No callback runs when the dialog hides.
        /// </summary>
        public void ShowPcUpgradesDialog() {
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<PurchaseItem>(PurchaseItemView.SceneType.Shop,
                                                                                   PurchaseItemView.ItemsType.PcUpgrade,
                                                                                   PcsContainer.GetPcPurchasesList()
                                                                                               .Where((item) => (!(item is Upgrade) || (((Upgrade)item).UpgradeType != UpgradeType.ROOM1_PC_1))), null);
        }

        /// <summary>
        /// Offers every food, with no hidden-callback.
        /// </summary>
        public void ShowFoodDialog() {
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<Food>(PurchaseItemView.SceneType.Shop,
                                                                           PurchaseItemView.ItemsType.Food,
                                                                           FoodsContainer.GetAllFoods(), null);
        }
    }
}
