using net.branovia.developer.Helpers;

namespace net.branovia.developer.Utils {
    /// <summary>
    /// Every earning books a fixed share of it as tax due; the player pays the due from cash in the
    /// bank's tax dialog.
    /// </summary>
    public static class TaxUtils {
        private const string TaxPrefName = "player_state_tax";

        /// <summary>
        /// Share of each earning that becomes due: 13%, truncated, e.g. 1000 books 130 and 900
        /// books 117.
        /// </summary>
        private const double TaxRate = 0.13;

        public static long OnEarnMoney(long amount) {
            return DataHelper.Instance.AppendLong(TaxPrefName, (long) (amount * TaxRate));
        }

        public static long GetTax() {
            return DataHelper.Instance.GetLong(TaxPrefName);
        }

        /// <summary>
        /// Takes the whole due from cash; the caller checks that cash covers it.
        /// </summary>
        public static void PayTax() {
            global::Helpers.PlayerStateContainer.AddCashMoney(-GetTax());
            DataHelper.Instance.SetLong(TaxPrefName, 0);
        }
    }
}
