using System;
using System.Collections.Generic;
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using UnityEngine;

namespace net.branovia.developer.Utils {
    /// <summary>
    /// Figures of the programs the player writes: what an app sells for and teaches, how fast the
    /// player codes, and what published games pay at each payout.
    /// </summary>
    public static class ProgrammUtils {
        private const string EarnByGamesTimePrefName = "earn_by_games_time";

        /// <summary>
        /// Published games pay every 10 minutes of real time.
        /// </summary>
        private const long EarnByGamesPeriod = 10 * Constants.TicksPerMinute;

        private const float AppPricePerSize = 0.25f;
        private const float AppExpPerSize = 0.1f;
        private const float GameEarningsPerSize = 0.05f;

        /// <summary>
        /// Grows with the app's size, e.g. size 629 sells for 157.
        /// </summary>
        public static long GetAppPrice(App app) {
            return (long) (app.GetSize() * AppPricePerSize);
        }

        public static long GetProgrammExp(App app) {
            return (long) (app.GetSize() * AppExpPerSize);
        }

        /// <summary>
        /// Progress per keyboard press: the PC config's coding bonuses plus the CodingSpeed bonuses of
        /// the applied upgrades, doubled with the Pc purchase or times 1.5 with the Keyboard purchase.
        /// </summary>
        public static long GetCodingSpeed() {
            long speed = 0;
            PcConfig pcConfig = PcUpgradeUtils.GetPcConfig();
            if (pcConfig != null) {
                speed += pcConfig.CpuCodingBonus.Value + pcConfig.RamCodingBonus.Value + pcConfig.HddCodingBonus.Value
                         + pcConfig.VideoCodingBonus.Value + pcConfig.NetCodingBonus.Value;
            }
            speed += UpgradesContainer.GetUpgrades()
                .Where(upgrade => upgrade.Activated)
                .SelectMany(upgrade => upgrade.Bonuses)
                .Where(bonus => bonus.Type == BonusType.CodingSpeed)
                .Sum(bonus => bonus.Value);
            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Pc)) {
                return speed * 2;
            }
            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Keyboard)) {
                return (long) (speed * 1.5f);
            }
            return speed;
        }

        /// <summary>
        /// What one published game pays at each payout: twice as much with Vip, 1.5 times with Prem.
        /// </summary>
        public static long GetGameEarnings(Game game) {
            long earnings = (long) (game.GetSize() * GameEarningsPerSize);
            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip)) {
                return earnings + PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Vip, earnings);
            }
            if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem)) {
                return earnings + PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Prem, earnings);
            }
            return earnings;
        }

        /// <summary>
        /// UTC ticks of the next payout, 0 before the first game is published.
        /// </summary>
        public static long GetEarnByGameTicksTime() {
            return DataHelper.Instance.GetLong(EarnByGamesTimePrefName);
        }

        /// <summary>
        /// Runs in every scene. Once the payout time has passed, every published game pays its
        /// earnings into cash once, however long the player was away, and the next time is set.
        /// </summary>
        public static void EarnByGames() {
            List<Game> games = DataHelper.Instance.GetGames().Where(game => game.Published > 0 && game.Progress >= game.GetSize()).ToList();
            long now = DateTime.UtcNow.Ticks;
            long payoutTime = GetEarnByGameTicksTime();
            if (games.Count == 0 || now < payoutTime) {
                return;
            }
            if (payoutTime > 0) {
                long earnings = games.Select(GetGameEarnings).Sum();
                Debug.Log("[ProgrammUtils] EarnByGames : games=" + games.Count + "; earnings=" + earnings);
                PlayerStateContainer.AddCashMoney(earnings);
                Messenger.Broadcast(Constants.MessageEarnByGames);
                Messenger.Broadcast(Constants.MessagePlayerStateChanged);
            }
            DataHelper.Instance.SetLong(EarnByGamesTimePrefName, now + EarnByGamesPeriod);
        }

        /// <summary>
        /// The newest app or game still being written, or a finished app waiting for its sale, or
        /// null when there is none.
        /// </summary>
        public static Programm GetCurentProgramm() {
            return DataHelper.Instance.GetApps().Cast<Programm>()
                .Concat(DataHelper.Instance.GetGames().Cast<Programm>())
                .Where(programm => programm.Progress < programm.GetSize() || programm is App && ((App) programm).Sold == 0)
                .OrderBy(programm => programm.Id)
                .LastOrDefault();
        }
    }
}
