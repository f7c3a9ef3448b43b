/*
 * Keeps a room scene in step with the player's upgrades and walks the player through the room
 * tutorial. Start refreshes the views, subscribes to the upgrades-changed and player-view-changed
 * messages, and tries the opening hints. UpdateUpgradesVisibility either switches to the scene for
 * the current room or refreshes each upgrade view and offers pending conference, PC and rate
 * prompts. The purchase dialogs call it again when they hide. OnHelpClosed turns each closed hint
 * into its follow-up action and then follows the hint's NextType.
 */
using UnityEngine;
using System;
using System.Linq;
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using System.Collections.Generic;
using net.branovia.developer;
using Helpers;
using Model;

namespace net.branovia.developer.Scene {
    /// <summary>
    /// Requires a CommonScene and a HelpScene on the same GameObject. Some paths also use a
    /// RoomScene there.
    /// </summary>
    public class UpgradeScene : MonoBehaviour {
        /// <summary>
        /// The room this scene shows. A mismatch with the current room makes
        /// UpdateUpgradesVisibility change scenes.
        /// </summary>
        [SerializeField]
        private SceneType _sceneType;

        /// <summary>
        /// The template that ShowAppearParticle copies; each copy is destroyed after three seconds.
        /// </summary>
        [SerializeField]
        private GameObject _appearParticlePrefab;

        /// <summary>
        /// Stays false during the first UpdateUpgradesVisibility call in Start, so that call never
        /// shows the conference dialog.
        /// </summary>
        private bool _started;

        /// <summary>
        /// Limits the conference or competition prompt to once per scene instance, however many
        /// times UPGRADES_CHANGED fires.
        /// </summary>
        private bool _confDialogShown;

        /// <summary>
        /// The order matters: the views refresh while _started is still false, the listeners are
        /// added, and only then does ShowStartHelp run.
        /// </summary>
        void Start() {
            UpdateUpgradesVisibility();
            // These listeners are removed in OnDestroy; otherwise the messenger would keep calling
            // a destroyed scene.
            Messenger.AddListener("UPGRADES_CHANGED", UpdateUpgradesVisibility);
            Messenger.AddListener("PLAYER_VIEW_CHANGED", ShowStartHelp);
            _started = true;
            ShowStartHelp();
            // A new player first chooses a look; its OK starts the hints above.
            if (DataHelper.Instance.GetLong("PlayerViewDialogShown") <= 0) {
                FindObjectOfType<SceneDialogs>().ShowPlayerViewDialog();
            }
        }

        void OnDestroy() {
            Messenger.RemoveListener("UPGRADES_CHANGED", UpdateUpgradesVisibility);
            Messenger.RemoveListener("PLAYER_VIEW_CHANGED", ShowStartHelp);
        }

        /// <summary>
        /// Runs on start, on every UPGRADES_CHANGED message and after each purchase dialog closes.
        /// The PC, rate and hint checks at the end run whether or not the scene is changed.
        /// </summary>
        public void UpdateUpgradesVisibility() {
            // The true argument includes inactive children, so views hidden earlier can be shown
            // again.
            UpgradeSceneView[] upgradeSceneViews = GetComponentsInChildren<UpgradeSceneView>(true);
            // If the current room has moved on, only the scene change happens here and the views
            // are not refreshed.
            if (_sceneType != UpgradeUtils.GetCurrentRoom().Type) {
                Debug.Log("[UpgradeScene] " + _sceneType + " need be changed to " + UpgradeUtils.GetCurrentRoom().Type);
                GetComponent<CommonScene>().ChangeScene(UpgradeUtils.GetCurrentRoom().Type);
            } else {
                foreach (UpgradeSceneView upgradeSceneView in upgradeSceneViews) {
                    upgradeSceneView.UpdateVisibility();
                }
                Upgrade upgrade = UpgradeUtils.GetNextUpgrade();
                // A conference competition exists only for some upgrades. With no next upgrade, or
                // none registered, the dialog is skipped.
                ConfCompetition confCompetition = upgrade == null ? null : ReqConfCompetitionContainer.Get(upgrade.UpgradeType);
                if (_started && !_confDialogShown && confCompetition != null) {
                    // A cup competition picks the competition message; any other type uses the
                    // conference message. Confirming opens the Conference scene.
                    FindObjectOfType<SceneDialogs>().ShowTwoButtonsDialog("conf_competition_await_title", 
                                                                          confCompetition.Type == ConfCompetitionType.CupCompetition
                                                                                  ? "competition_await_message" : "conf_await_message", 
                                                                          () => {
                                                                              GetComponent<CommonScene>().ChangeScene(SceneType.Conference);
                                                                          }, null);
                    _confDialogShown = true;
                }
            }

            // The table must be active without the first PC to get the PC-upgrades hint. The
            // press-PC hint needs the PC and an empty list of apps and games.
            bool showedHelp = false;
            if (UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_TABLE_1) && !UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_PC_1)) {
                showedHelp = GetComponent<HelpScene>().ShowHelp(HelpType.HELP_05_ROOM_PRESS_PC_UPGRADES, OnHelpClosed);
            }
            if (!showedHelp && UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_PC_1) && DataHelper.Instance.GetApps().Count == 0 && DataHelper.Instance.GetGames().Count == 0) {
                showedHelp = GetComponent<HelpScene>().ShowHelp(HelpType.HELP_07_ROOM_PRESS_PC, OnHelpClosed);
            }
            // The flag is saved right after the dialog opens, so the rate prompt appears at most
            // once whichever button is pressed.
            if (UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_PC_2) && DataHelper.Instance.GetLong("rate_app_shown") == 0) {
                FindObjectOfType<SceneDialogs>().ShowTwoButtonsDialog(string.Empty, "rate_app", () => {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=net.branovia.developer");
                }, null);
                DataHelper.Instance.SetLong("rate_app_shown", 1);
            }
        }

        /// <summary>
        /// Null entries pass the filter; only ROOM1_PC_1 is dropped from the room's upgrade list.
        /// </summary>
        public void ShowUpgradesDialog() {
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<Upgrade>(PurchaseItemView.SceneType.Room, 
                                                                              PurchaseItemView.ItemsType.Upgrade,
                                                                              UpgradesContainer.GetUpgrades(RoomsContainer.GetRoom(_sceneType).UpgradeTypes)
                                                                                                .Where((item) => (item == null || item.UpgradeType != UpgradeType.ROOM1_PC_1)),
                                                                              (dialog) => { UpdateUpgradesVisibility(); });
        }

        public void ShowPcUpgradesDialog() {
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<PurchaseItem>(PurchaseItemView.SceneType.Room,
                                                                                   PurchaseItemView.ItemsType.PcUpgrade,
                                                                                   PcsContainer.GetPcPurchasesList(),
                                                                                   (dialog) => { UpdateUpgradesVisibility(); });
        }

        /// <summary>
        /// A += on a null delegate yields just the added handler, so callers may pass null, as
        /// OnHelpClosed does.
        /// </summary>
        public void ShowFoodDialog(Dialog.OnDialogHidden onDialogHidden) {
            onDialogHidden += (dialog) => { UpdateUpgradesVisibility(); };
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<Food>(PurchaseItemView.SceneType.Room,
                                                                           PurchaseItemView.ItemsType.Food,
                                                                           FoodsContainer.GetActivableFoods(),
                                                                           onDialogHidden);
        }

        /// <summary>
        /// Same pattern as ShowFoodDialog, but with the healing recreations.
        /// </summary>
        public void ShowHealingDialog(Dialog.OnDialogHidden onDialogHidden) {
            onDialogHidden += (dialog) => { UpdateUpgradesVisibility(); };
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<Recreation>(PurchaseItemView.SceneType.Room,
                                                                                 PurchaseItemView.ItemsType.Healing,
                                                                                 RecreationsContainer.GetHealingRecreations(),
                                                                                 onDialogHidden);
        }

        /// <summary>
        /// Same pattern, with the rest recreations; the rest-recreation hint opens this dialog.
        /// </summary>
        public void ShowRestDialog(Dialog.OnDialogHidden onDialogHidden) {
            onDialogHidden += (dialog) => { UpdateUpgradesVisibility(); };
            FindObjectOfType<SceneDialogs>().ShowPurchaseItemsDialog<Recreation>(PurchaseItemView.SceneType.Room,
                                                                                 PurchaseItemView.ItemsType.Rest,
                                                                                 RecreationsContainer.GetRestRecreations(),
                                                                                 onDialogHidden);
        }

        /// <summary>
        /// Only x and y are set; z stays 0.
        /// </summary>
        public void ShowAppearParticle(float x, float y) {
            GameObject particle = Instantiate(_appearParticlePrefab);
            particle.SetActive(true);
            particle.transform.position = new Vector3(x, y);
            StartCoroutine(HideParticle(particle));
        }

        /// <summary>
        /// Started by ShowAppearParticle; after three seconds it hides the copy, then destroys it.
        /// </summary>
        public IEnumerator<WaitForSeconds> HideParticle(GameObject particle) {
            yield return new WaitForSeconds(3);
            particle.SetActive(false);
            Destroy(particle);
        }

        /// <summary>
        /// Does nothing until the player-view flag is above zero, so a new player sees no hints
        /// before choosing a look. PLAYER_VIEW_CHANGED calls this again afterwards.
        /// </summary>
        public void ShowStartHelp() {
            if(DataHelper.Instance.GetLong("PlayerViewDialogShown") <= 0) {
                return;
            }
            HelpScene helpScene = GetComponent<HelpScene>();
            // Any stops at the first type ShowHelp reports as shown. Example: greeting already
            // seen returns false, so the base-items hint is tried next.
            bool showedHelp = new HelpType[]{ HelpType.HELP_01_ROOM_GREETINGS, 
                                            HelpType.HELP_02_ROOM_BASE_ITEMS, 
                                            HelpType.HELP_03_ROOM_PRESS_UPGRDES }.Any((type) => { return helpScene.ShowHelp(type, OnHelpClosed); });
            if (!showedHelp) {
                // Each later step needs the hint before it to have been seen, so the tutorial
                // resumes where it stopped.
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_17_ROOM_PRESS_AUCTION_COMPLETE) 
                    && helpScene.ShowHelp(HelpType.HELP_18_ROOM_WRITE_GAME, OnHelpClosed);
            }
            if (!showedHelp) {
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_20_ROOM_GAME_PUBLISHED)
                    && helpScene.ShowHelp(HelpType.HELP_21_ROOM_FOOD_ENERGY_DESCRIPTION, OnHelpClosed);
            }
            if (!showedHelp) {
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_21_ROOM_FOOD_ENERGY_DESCRIPTION)
                    && helpScene.ShowHelp(HelpType.HELP_22_ROOM_PRESS_LOCATIONS, OnHelpClosed);
            }
            if (!showedHelp) {
                // The food-button hint also needs the shop greeting seen and at least some Food1
                // in stock.
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_24_SHOP_GREETINGS) && FoodUtils.HasFood(FoodType.Food1)
                    && helpScene.ShowHelp(HelpType.HELP_32_ROOM_PRESS_ADDITIONAL_BUTTON_FOOD, OnHelpClosed);
            }
            if (!showedHelp) {
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_34_ROOM_EAT)
                    && helpScene.ShowHelp(HelpType.HELP_35_ROOM_PRESS_ADDITIONAL_BUTTON_RECREATION, OnHelpClosed);
            }
            if (!showedHelp) {
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_37_ROOM_USE_RECREATIONS)
                    && helpScene.ShowHelp(HelpType.HELP_38_ROOM_BASE_HELP_COMPLETE, OnHelpClosed);
            }
            // The final hint appears only after every listed hint across room, shop, bank, tax,
            // office and competition has been seen.
            if (!showedHelp) {
                showedHelp = HelpUtils.IsHelpShown(HelpType.HELP_23_ROOM_PRESS_SHOP) 
                    && HelpUtils.IsHelpShown(HelpType.HELP_29_SHOP_PRESS_PC_UPGRADES)
                    && HelpUtils.IsHelpShown(HelpType.HELP_38_ROOM_BASE_HELP_COMPLETE)
                    && HelpUtils.IsHelpShown(HelpType.HELP_40_BANK_ACCOUNT_OPEN)
                    && HelpUtils.IsHelpShown(HelpType.HELP_42_TAX_OPENED)
                    && HelpUtils.IsHelpShown(HelpType.HELP_44_OFFICE_COMPLETED)
                    && HelpUtils.IsHelpShown(HelpType.HELP_48_CC_REQ_DESCRITION)
                    && helpScene.ShowHelp(HelpType.HELP_50_ROOM_WHOLE_HELP_COMPLETE, OnHelpClosed);

            }
        }

        /// <summary>
        /// Maps each closed room hint to its next action: opening a dialog or panel slider,
        /// starting to write a program, changing scene, or showing another hint.
        /// </summary>
        public void OnHelpClosed(Help help) {
            switch (help.Type) {
                case HelpType.HELP_03_ROOM_PRESS_UPGRDES:
                    ShowUpgradesDialog();
                    break;
                case HelpType.HELP_05_ROOM_PRESS_PC_UPGRADES:
                    ShowPcUpgradesDialog();
                    break;
                case HelpType.HELP_07_ROOM_PRESS_PC:
                    GetComponent<RoomScene>().StartWriteProgramm();
                    break;
                case HelpType.HELP_22_ROOM_PRESS_LOCATIONS:
                    // SetExpanded(true, false) opens the locations slider on the panel so the
                    // player can pick a location.
                    FindObjectOfType<PanelScript>()._locationButtonSlider.SetExpanded(true, false);
                    break;
                case HelpType.HELP_23_ROOM_PRESS_SHOP:
                    GetComponent<CommonScene>().ChangeScene(SceneType.Shop);
                    break;
                case HelpType.HELP_32_ROOM_PRESS_ADDITIONAL_BUTTON_FOOD:
                    FindObjectOfType<PanelScript>()._actionActionSlider.SetExpanded(true, false);
                    break;
                case HelpType.HELP_33_ROOM_PRESS_FOOD:
                    ShowFoodDialog(null);
                    break;
                case HelpType.HELP_34_ROOM_EAT:
                    // Clears conflicting dialogs, such as the open food dialog, before showing the
                    // recreation hint.
                    FindObjectOfType<SceneDialogs>().DialogContainer.HideConflictingDialogs();
                    GetComponent<HelpScene>().ShowHelp(HelpType.HELP_35_ROOM_PRESS_ADDITIONAL_BUTTON_RECREATION, OnHelpClosed);
                    break;
                case HelpType.HELP_35_ROOM_PRESS_ADDITIONAL_BUTTON_RECREATION:
                    FindObjectOfType<PanelScript>()._actionActionSlider.SetExpanded(true, false);
                    break;
                case HelpType.HELP_36_PRESS_RECREATION:
                    ShowRestDialog(null);
                    break;
                case HelpType.HELP_37_ROOM_USE_RECREATIONS:
                    GetComponent<HelpScene>().ShowHelp(HelpType.HELP_38_ROOM_BASE_HELP_COMPLETE, OnHelpClosed);
                    break;
                default:
                    break;
            }
            // Runs after the switch for every hint, so a hint with a NextType also chains on, even
            // in cases that already opened a dialog or hint.
            if (help.NextType != HelpType.NONE) {
                GetComponent<HelpScene>().ShowHelp(help.NextType, OnHelpClosed);
            }
        }
    }
}
