/*
 * Builds a read-only stats screen for the player. On Start it fits the window under the top panel
 * and fills three lists: coding-speed bonuses, finished published games and finished sold apps. It
 * then picks plain or premium total labels by purchase type and draws the state bars. The avatar
 * and bar sections are redrawn later by the Messenger events PLAYER_VIEW_CHANGED and
 * PLAYER_STATE_CHANGED, subscribed at the end of Start and dropped in OnDestroy. A countdown to
 * the next game payment is refreshed every second by InvokeRepeating from one tick field, and both
 * avatar buttons lead back to the appearance editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using Helpers;
using Model;
using UnityEngine;
using UnityEngine.UI;
using PanelScript = net.branovia.developer.View.PanelScript;

namespace Dialogs {

    public class PlayerStatsDialog : Dialog {

        [SerializeField]
        private Image _playerIcon;
        [SerializeField]
        private Image _premPlayerImage;
        [SerializeField]
        private Button _playerBack;
        [SerializeField]
        private Button _playerNameBack;
        [SerializeField]
        private Text _playerName;
        [SerializeField]
        private LocalizedText _levelText;
        [Header("name-info-bonus")]
        [SerializeField]
        private TextsList _codingBonusesList;
        [SerializeField]
        private LocalizedText _codingBonusesSumTitle;
        [SerializeField]
        private Text _codingBonusesSumValue;
        [SerializeField]
        private LocalizedText _premCodingBonusesSumTitle;
        [SerializeField]
        private Text _premCodingBonusesSumValue;
        [SerializeField]
        private TextsList _gamesTexts;
        [SerializeField]
        private LocalizedText _gamesSumTitle;
        [SerializeField]
        private Text _gamesSumValue;
        [SerializeField]
        private LocalizedText _premGamesSumTitle;
        [SerializeField]
        private Text _premGamesSumValue;
        [SerializeField]
        private TextsList _appsTexts;
        [SerializeField]
        private LocalizedText _appsSumTitle;
        [SerializeField]
        private Text _appsSumValue;
        [SerializeField]
        private LocalizedText _premAppsSumTitle;
        [SerializeField]
        private Text _premAppsSumValue;
        [SerializeField]
        private LocalizedText _earnByGameTimerText;
        [SerializeField]
        private ProgressBar _intBar;
        [SerializeField]
        private ProgressBar _healthBar;
        [SerializeField]
        private ProgressBar _foodBar;
        [SerializeField]
        private ProgressBar _energyBar;
        [SerializeField]
        private ProgressBar _moneyBar;
        [SerializeField]
        private ProgressBar _popularityBar;

        /// <summary>
        /// Holds ticks for the payment countdown: Start writes the target time minus now, and
        /// UpdateEarnByGameTime may replace it with the target time itself, so its sign is what
        /// that method tests first.
        /// </summary>
        private long _earnByGameTimeTicks;

        protected override void Start() {
            base.Start();

            PanelScript panel = FindObjectOfType<PanelScript>();

            if (panel != null) {
                var windowRT = GetComponent<RectTransform>();
                float topMargin = panel.GetComponent<RectTransform>().sizeDelta.y;
                // halfHeight depends only on the screen's aspect ratio, not its pixel size: a
                // 1920x1080 landscape screen gives 4.8 * 0.75 = 3.6, a 1080x1920 portrait one
                // about 11.38.
                float halfHeight = 4.8f * (Screen.height * 12.8f) / (Screen.width * 9.6f);
                // Shrinks the window only when the space under the panel (full height
                // 2 * halfHeight minus the panel) is smaller than 7.23 units; it is never scaled
                // above 1.
                float scale = Mathf.Min((halfHeight * 2 - topMargin) / 7.23f, 1);
                // 3.615 is half of 7.23, so y is halfHeight - topMargin minus half the scaled
                // window height; with halfHeight 3.6 and topMargin 0.5, scale is about 0.93 and y
                // about 3.1 - 3.35 = -0.25.
                windowRT.anchoredPosition = new Vector2(windowRT.anchoredPosition.x, halfHeight - topMargin - 3.615f * scale);
                windowRT.localScale = new Vector3(scale, scale);
            }

            var currentLevel = LevelsContainer.GetCurrentLevel();

            // Both the avatar backdrop and the name plate open the appearance editor; SceneDialogs
            // is looked up on each click, so one must exist in the scene at that moment.
            _playerBack.onClick.AddListener (() => {

                FindObjectOfType<SceneDialogs>().ShowPlayerViewDialog();
            });

            _playerNameBack.onClick.AddListener (() => {

                FindObjectOfType<SceneDialogs>().ShowPlayerViewDialog();
            });

            // Called once here so the avatar shows before any PLAYER_VIEW_CHANGED event arrives.
            UpdateUserView();

            _levelText.SetText("stats_level", currentLevel.Number);

            var pcConfig = PcUpgradeUtils.GetPcConfig();
            // Each row's first entry is a localization key (LocalizedCount is set to 1 below), the
            // second is empty and the third is the bonus value.
            var codingBonuses = new List<string[]>();

            if (pcConfig != null) {
                // All five hardware rows are listed whenever a PC config exists, whatever their
                // values.
                codingBonuses.AddRange(new [] {
                    new [] { "stats_pc_coding_bonus_cpu", string.Empty, pcConfig.CpuCodingBonus.GetDisplayValue().ToString() },
                    new [] { "stats_pc_coding_bonus_ram", string.Empty, pcConfig.RamCodingBonus.GetDisplayValue().ToString() },
                    new [] { "stats_pc_coding_bonus_hdd", string.Empty, pcConfig.HddCodingBonus.GetDisplayValue().ToString() },
                    new [] { "stats_pc_coding_bonus_video", string.Empty, pcConfig.VideoCodingBonus.GetDisplayValue().ToString() },
                    new [] { "stats_pc_coding_bonus_net", string.Empty, pcConfig.NetCodingBonus.GetDisplayValue().ToString() }
                });

                foreach (var upgrade in UpgradesContainer.GetUpgrades()) {
                    // Only activated upgrades with a CodingSpeed bonus add a row, titled by the
                    // upgrade's TitleKey; if an upgrade has several CodingSpeed bonuses, only the
                    // first is shown.
                    if (upgrade.Bonuses.Any(bonus => bonus.Type == BonusType.CodingSpeed) && upgrade.Activated) {
                        codingBonuses.Add(new [] { upgrade.TitleKey, string.Empty, upgrade.Bonuses.First(bonus => bonus.Type == BonusType.CodingSpeed).GetDisplayValue().ToString() });
                    }
                }
            } else {
                // Without a PC the list holds just this two-entry row and no bonus values.
                codingBonuses.Add(new [] { "stats_no_pc", string.Empty });
            }

            _codingBonusesList.LocalizedCount = 1;
            _codingBonusesList.Strings = codingBonuses;

            // Pc is checked before Keyboard, so with both bought the title gets 2 rather than 1.5.
            // Every branch shows the same GetCodingSpeed result; only the visible title and value
            // pair and the number passed to the title differ.
            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Pc)) {
                _codingBonusesSumTitle.gameObject.SetActive(false);
                _codingBonusesSumValue.gameObject.SetActive(false);

                _premCodingBonusesSumTitle.gameObject.SetActive(true);
                _premCodingBonusesSumTitle.SetText("stats_coding_bonuses_sum_prem", 2f);
                _premCodingBonusesSumValue.gameObject.SetActive(true);
                _premCodingBonusesSumValue.text = ProgrammUtils.GetCodingSpeed().ToString();
            } else if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Keyboard)) {
                _codingBonusesSumTitle.gameObject.SetActive(false);
                _codingBonusesSumValue.gameObject.SetActive(false);

                _premCodingBonusesSumTitle.gameObject.SetActive(true);
                _premCodingBonusesSumTitle.SetText("stats_coding_bonuses_sum_prem", 1.5f);
                _premCodingBonusesSumValue.gameObject.SetActive(true);
                _premCodingBonusesSumValue.text = ProgrammUtils.GetCodingSpeed().ToString();
            } else {
                _codingBonusesSumTitle.gameObject.SetActive(true);
                _codingBonusesSumValue.gameObject.SetActive(true);
                _codingBonusesSumValue.text = ProgrammUtils.GetCodingSpeed().ToString();
                _premCodingBonusesSumTitle.gameObject.SetActive(false);
                _premCodingBonusesSumValue.gameObject.SetActive(false);
            }

            // Only games published at least once whose progress has reached their size are listed
            // and summed.
            var games = DataHelper.Instance.GetGames().Where(game => game.Published > 0 && game.Progress >= game.GetSize()).ToList();

            // Earnings are computed per row here and again for the total below from the same
            // filtered list, so the total equals the sum of the rows.
            _gamesTexts.Strings = games.Select(game => new [] { game.Name, ProgrammUtils.GetGameEarnings(game).ToString() }).ToList();

            // Vip outranks Prem for the 2 versus 1.5 title argument; with neither, the plain title
            // and value are shown. The apps block below uses the same order.
            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip)) {
                _gamesSumTitle.gameObject.SetActive(false);
                _gamesSumValue.gameObject.SetActive(false);

                _premGamesSumTitle.gameObject.SetActive(true);
                _premGamesSumTitle.SetText("stats_games_summary_prem", 2f);
                _premGamesSumValue.gameObject.SetActive(true);
                _premGamesSumValue.text = games.Select(ProgrammUtils.GetGameEarnings).Sum().ToString();
            } else if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem)) {
                _gamesSumTitle.gameObject.SetActive(false);
                _gamesSumValue.gameObject.SetActive(false);

                _premGamesSumTitle.gameObject.SetActive(true);
                _premGamesSumTitle.SetText("stats_games_summary_prem", 1.5f);
                _premGamesSumValue.gameObject.SetActive(true);
                _premGamesSumValue.text = games.Select(ProgrammUtils.GetGameEarnings).Sum().ToString();
            } else {
                _gamesSumTitle.gameObject.SetActive(true);
                _gamesSumValue.gameObject.SetActive(true);
                _gamesSumValue.text = games.Select(ProgrammUtils.GetGameEarnings).Sum().ToString();
                _premGamesSumTitle.gameObject.SetActive(false);
                _premGamesSumValue.gameObject.SetActive(false);
            }

            // At first only the sign of this difference matters: zero or less makes the timer show
            // zeros.
            _earnByGameTimeTicks = ProgrammUtils.GetEarnByGameTicksTime() - DateTime.UtcNow.Ticks;

            // The method is found by name and runs at once, then every second; renaming
            // UpdateEarnByGameTime without changing this string stops the timer.
            InvokeRepeating("UpdateEarnByGameTime", 0, 1f);

            // Apps count only when sold at least once and fully developed; each row shows
            // SellPrice, and the totals add the same prices.
            var apps = DataHelper.Instance.GetApps().Where(app => app.Sold > 0 && app.Progress >= app.GetSize()).ToList();

            _appsTexts.Strings = apps.Select(app => new [] { app.Name, app.SellPrice.ToString() }).ToList();

            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip)) {
                _appsSumTitle.gameObject.SetActive(false);
                _appsSumValue.gameObject.SetActive(false);

                _premAppsSumTitle.gameObject.SetActive(true);
                _premAppsSumTitle.SetText("stats_apps_summary_prem", 2f);
                _premAppsSumValue.gameObject.SetActive(true);
                _premAppsSumValue.text = apps.Select(app => app.SellPrice).Sum().ToString();
            } else if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem)) {
                _appsSumTitle.gameObject.SetActive(false);
                _appsSumValue.gameObject.SetActive(false);

                _premAppsSumTitle.gameObject.SetActive(true);
                _premAppsSumTitle.SetText("stats_apps_summary_prem", 1.5f);
                _premAppsSumValue.gameObject.SetActive(true);
                _premAppsSumValue.text = apps.Select(app => app.SellPrice).Sum().ToString();
            } else {
                _appsSumTitle.gameObject.SetActive(true);
                _appsSumValue.gameObject.SetActive(true);
                _appsSumValue.text = apps.Select(app => app.SellPrice).Sum().ToString();
                _premAppsSumTitle.gameObject.SetActive(false);
                _premAppsSumValue.gameObject.SetActive(false);
            }

            // Bars are drawn once before the listeners are attached; after that
            // PLAYER_STATE_CHANGED redraws them.
            UpdateUserStats();

            // Each listener added here is removed in OnDestroy, so later broadcasts do not reach a
            // destroyed dialog.
            Messenger.AddListener("PLAYER_VIEW_CHANGED", UpdateUserView);
            Messenger.AddListener("PLAYER_STATE_CHANGED", UpdateUserStats);
        }

        /// <summary>
        /// Removes the same two method groups Start passed to AddListener.
        /// </summary>
        private void OnDestroy() {
            Messenger.RemoveListener("PLAYER_VIEW_CHANGED", UpdateUserView);
            Messenger.RemoveListener("PLAYER_STATE_CHANGED", UpdateUserStats);
        }

        /// <summary>
        /// Called every second by InvokeRepeating; splits the remaining ticks into hours, minutes
        /// and seconds for the stats_time_to_payment text.
        /// </summary>
        private void UpdateEarnByGameTime() {
            // Once the field is zero or less this branch is never taken again, since the else
            // branch leaves the field unchanged, so the timer stays at 0, 0, 0.
            if (_earnByGameTimeTicks > 0) {
                long newTicks = DateTime.UtcNow.Ticks;

                // When the current time is past the stored value, the payment time is fetched
                // again from ProgrammUtils; from then on the field holds that absolute time, not a
                // difference.
                if (newTicks > _earnByGameTimeTicks) {
                    _earnByGameTimeTicks = ProgrammUtils.GetEarnByGameTicksTime();
                }

                long time = _earnByGameTimeTicks - newTicks;

                // Hours are not wrapped at 24: with 90,061 seconds left the arguments are 25, 1
                // and 1, from integer division by TicksPerHour, then the remainders within an hour
                // and within a minute.
                _earnByGameTimerText.SetText("stats_time_to_payment", time / TimeSpan.TicksPerHour, (time % TimeSpan.TicksPerHour) / TimeSpan.TicksPerMinute, (time % TimeSpan.TicksPerMinute) / TimeSpan.TicksPerSecond);
            } else {
                _earnByGameTimerText.SetText("stats_time_to_payment", 0, 0, 0);
            }
        }

        /// <summary>
        /// Reloads the avatar sprites from Resources under PlayerView/ by the names PlayerViewUtils
        /// stores, and shows the premium badge for Vip or Prem; PlayerViewDialog.Save broadcasts
        /// the event that calls this.
        /// </summary>
        private void UpdateUserView() {
            _playerIcon.sprite = Resources.Load<Sprite>("PlayerView/" + PlayerViewUtils.GetPlayerIcon());
            _playerBack.GetComponent<Image>().sprite = Resources.Load<Sprite>("PlayerView/" + PlayerViewUtils.GetPlayerBack());
            _playerName.text = PlayerViewUtils.GetPlayerName();

            _premPlayerImage.gameObject.SetActive(PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip) ||
                                                  PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem));
        }

        /// <summary>
        /// Redraws the six bars from PlayerStateContainer: health, food and energy pass a value, a
        /// maximum and false, while money and popularity pass a percent and a value.
        /// </summary>
        private void UpdateUserStats() {
            // HEALTH
            _healthBar.SetProgress(PlayerStateContainer.GetHealthForDisplay(), PlayerStateContainer.GetMaxHealthForDisplay(), false);

            // FOOD
            _foodBar.SetProgress(PlayerStateContainer.GetFoodForDisplay(), PlayerStateContainer.GetMaxFoodForDisplay(), false);

            // ENERGY
            _energyBar.SetProgress(PlayerStateContainer.GetEnergyForDisplay(), PlayerStateContainer.GetMaxEnergyForDisplay(), false);

            // MONEY
            _moneyBar.SetProgress(PlayerStateContainer.GetCashMoneyPercent(), PlayerStateContainer.GetCashMoney());

            // POPULARITY
            _popularityBar.SetProgress(PlayerStateContainer.GetPopularityPercent(), PlayerStateContainer.GetPopularity());

            // EXP
            var nextLevel = LevelsContainer.GetNextLevel();

            // Without a next level the experience bar is drawn full (1) with the current
            // experience and no target.
            if (nextLevel != null) {
                _intBar.SetProgress(PlayerStateContainer.GetExpPercent(), PlayerStateContainer.GetExp(), nextLevel.Exp);
            } else {
                _intBar.SetProgress(1, PlayerStateContainer.GetExp());
            }
        }

    }


}
