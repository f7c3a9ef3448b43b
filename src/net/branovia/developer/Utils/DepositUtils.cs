/*
 * Adds compound interest to the player's bank money for the time since the last stored accrual
 * moment, then saves a new moment. Time comes from TimeUtils game ticks and is stored through
 * DataHelper, so the timestamp persists between calls.
 */
using System;
using net.branovia.developer.Helpers;
using UnityEngine;

namespace net.branovia.developer.Utils
{
    public static class DepositUtils
    {
        /// <summary>
        /// Stores the game-tick time of the last accrual, or of the moment accrual started.
        /// </summary>
        private const           string DepositDatePrefName  = "player_state_deposit_date";
        /// <summary>
        /// Growth per 30-day month, compounded, including fractions of a month.
        /// </summary>
        private const float DepositMonthMultiplier = 1.05f; // 105%

        /// <summary>
        /// Returns the bank balance after any interest. When forced is true, the amount is credited
        /// and the date updated even if the computed interest is zero.
        /// </summary>
        public static long AddDepositPercents(bool forced)
        {
            var money = global::Helpers.PlayerStateContainer.GetBankMoney();
            
            var savedDepositDate = DataHelper.Instance.GetLong(DepositDatePrefName);
            var currentDate      = TimeUtils.GetGameTicks();
            // On the first call, with no saved date, or with an empty balance, only the current
            // time is saved. Time spent with no money therefore never earns interest later.
            if (savedDepositDate > 0 && money > 0)
            {
                // The clamp keeps a clock that moved backwards from producing negative interest.
                var dateDiff = Math.Max(0, currentDate - savedDepositDate);
                // Fractional months count, so 45 days gives 1.5 and 1000 money grows to about
                // 1076, truncated to 1075, adding 75.
                var monthDiffs = dateDiff / (30d * TimeSpan.TicksPerDay);

                var addedMoney = (long)(Math.Pow(DepositMonthMultiplier, monthDiffs) * money) -
                                 money;
                Debug.Log($"[DepositUtils] AddDepositPercents : days={monthDiffs}; added money={addedMoney}; deposit money={money}");

                // When nothing was gained and the call is not forced, the old date is kept. Short
                // intervals then add up across calls instead of each one being truncated to zero.
                if (addedMoney > 0 || forced)
                {
                    // The balance returned by AddBankMoney replaces the local value, so the caller
                    // gets the credited total.
                    money = global::Helpers.PlayerStateContainer.AddBankMoney(addedMoney);
                    DataHelper.Instance.SetLong(DepositDatePrefName, currentDate);
                }
            }
            else
            {
                DataHelper.Instance.SetLong(DepositDatePrefName, currentDate);
            }

            return money;
        }
    }
}
