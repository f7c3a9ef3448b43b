using Helpers;

namespace net.branovia.developer.Utils {
    public static class RecreationUtils {
        private const long HospitalizePricePerLevel = 50;

        /// <summary>
        /// The hospital's fee grows with the player's level: 50 at level 0, 100 at level 1 and so on.
        /// </summary>
        public static long GetHospitalizePrice() {
            return (LevelsContainer.GetCurrentLevel().Number + 1) * HospitalizePricePerLevel;
        }
    }
}
