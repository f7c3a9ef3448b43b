/*
 * Records premium purchases as long prefs keyed by purchase type and reports which ones are owned.
 * It applies each purchase's side effects and notifies listeners through Messenger. It also holds
 * the gold PC toggle and the money bonus each tier grants.
 */
using System;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;

namespace net.branovia.developer.Utils {
    public static class PremPurchaseUtils {
        /// <summary>
        /// The pref stores the inverse of the setting: 0 means enabled and 1 means disabled.
        /// </summary>
        public const string GoldPcEnabledPref = @"gold_pc_disabled";

        public static bool IsPurchased(PremPurchaseType purchaseType) {
            return DataHelper.Instance.GetLong(StaticPremPurchaseTypeData.GetPurchasedPrefKey(purchaseType)) > 0;
        }

        private static void SetPurchased(PremPurchaseType purchaseType, bool purchased) {
            DataHelper.Instance.SetLong(StaticPremPurchaseTypeData.GetPurchasedPrefKey(purchaseType), purchased ? 1L : 0L);
        }

        public static void OnItemPremPurchased(PremPurchase premPurchase) {
            switch (premPurchase.PremPurchaseType) {
                // Buying the PC also grants the keyboard. PC and keyboard broadcast
                // PLAYER_STATE_CHANGED, while Prem and Vip broadcast PLAYER_VIEW_CHANGED, each
                // after the flag has been saved.
                case PremPurchaseType.Pc:
                    SetPurchased(PremPurchaseType.Pc, true);
                    SetPurchased(PremPurchaseType.Keyboard, true);
                    Messenger.Broadcast(@"PLAYER_STATE_CHANGED");
                    break;
                case PremPurchaseType.Keyboard:
                    SetPurchased(PremPurchaseType.Keyboard, true);
                    Messenger.Broadcast(@"PLAYER_STATE_CHANGED");
                    break;
                case PremPurchaseType.Prem:
                    SetPurchased(PremPurchaseType.Prem, true);
                    Messenger.Broadcast(@"PLAYER_VIEW_CHANGED");
                    break;
                case PremPurchaseType.Vip:
                    SetPurchased(PremPurchaseType.Vip, true);
                    Messenger.Broadcast(@"PLAYER_VIEW_CHANGED");
                    break;
                // Any other type throws, and no flag is written.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static void SetGoldPcEnabled(bool enabled) {
            DataHelper.Instance.SetLong(GoldPcEnabledPref, enabled ? 0L : 1L);
        }

        public static bool IsGoldPcEnabled() {
            return DataHelper.Instance.GetLong(GoldPcEnabledPref) == 0;
        }

        /// <summary>
        /// Prem gives half the base, truncated (101 gives 50); Vip gives the full base; any other
        /// type gives 0. The half is computed in float, which holds whole numbers exactly only up
        /// to 2^24, so larger bases can lose precision.
        /// </summary>
        public static long GetBonusForMoney(PremPurchaseType type, long baseValue) {
            switch (type) {
                case PremPurchaseType.Prem: {
                    return (long) (baseValue * 0.5f);
                }
                case PremPurchaseType.Vip: {
                    return baseValue;
                }
                default: {
                    return 0;
                }
            }
        }
    }
}
