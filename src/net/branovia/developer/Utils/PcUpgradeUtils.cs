using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using PcUpgrade = net.branovia.developer.Model.PcUpgrade.PcUpgrade;

namespace net.branovia.developer.Utils {
    /// <summary>
    /// The player's PC and its parts. Part flags are DataHelper longs under the keys of
    /// StaticPcTypeData.
    /// </summary>
    public static class PcUpgradeUtils {
        /// <summary>
        /// Parts come in tiers of six kinds in a fixed order (see PcUpgradeType), so the kind is the
        /// position within the tier.
        /// </summary>
        private const int PartKindsCount = 6;

        /// <summary>
        /// The applied PC, or null when the player has none applied.
        /// </summary>
        public static Pc GetPc() {
            return PcsContainer.GetPcs().LastOrDefault(pc => UpgradeUtils.IsUpgradeActive(pc.UpgradeType));
        }

        /// <summary>
        /// The applied PC's base config with each applied part that fits it, or null with no PC.
        /// </summary>
        public static PcConfig GetPcConfig() {
            Pc pc = GetPc();
            if (pc == null) {
                return null;
            }
            PcConfig config = pc.Config;
            foreach (PcUpgradeType pcUpgradeType in pc.PcUpgradeTypes.Where(IsPcUpgradeActive)) {
                BonusesUtils.ApplyPcUpgrade(config, PcsContainer.GetPcUpgrade(pcUpgradeType));
            }
            return config;
        }

        public static bool IsPcUpgradePurchased(PcUpgradeType pcUpgradeType) {
            return DataHelper.Instance.GetLong(pcUpgradeType.GetPurchasedPrefKey()) > 0;
        }

        public static bool IsPcUpgradeActive(PcUpgradeType pcUpgradeType) {
            return DataHelper.Instance.GetLong(pcUpgradeType.GetActivePrefKey()) > 0;
        }

        /// <summary>
        /// A part is for sale from its level on, once the part it depends on is owned.
        /// </summary>
        public static bool IsUnlockedForPurchase(PcUpgrade pcUpgrade) {
            return pcUpgrade.UnlockedByLevel
                && (pcUpgrade.DepencyUpgrade == PcUpgradeType.None || IsPcUpgradePurchased(pcUpgrade.DepencyUpgrade));
        }

        /// <summary>
        /// A part goes only into a PC it fits, after the part it depends on or a later part of that
        /// kind, which has replaced it.
        /// </summary>
        public static bool IsUnlockedForActivating(PcUpgrade pcUpgrade) {
            Pc pc = GetPc();
            return pc != null && pc.PcUpgradeTypes.Contains(pcUpgrade.PcUpgradeType)
                && (pcUpgrade.DepencyUpgrade == PcUpgradeType.None
                    || PcsContainer.GetPcUpgrades().Any(other => GetKind(other.PcUpgradeType) == GetKind(pcUpgrade.DepencyUpgrade)
                        && other.PcUpgradeType >= pcUpgrade.DepencyUpgrade && IsPcUpgradeActive(other.PcUpgradeType)));
        }

        public static void SetPcUpgradePurchased(PcUpgradeType pcUpgradeType) {
            DataHelper.Instance.SetLong(pcUpgradeType.GetPurchasedPrefKey(), 1);
        }

        /// <summary>
        /// A part that replaces the figures of its kind takes the other parts of that kind out; parts
        /// that add up (memory, disks) stay together.
        /// </summary>
        public static void ActivatePcUpgrade(PcUpgrade pcUpgrade) {
            if (!pcUpgrade.SumUpChars) {
                foreach (PcUpgrade other in PcsContainer.GetPcUpgrades().Where(other => GetKind(other.PcUpgradeType) == GetKind(pcUpgrade.PcUpgradeType))) {
                    DataHelper.Instance.SetLong(other.PcUpgradeType.GetActivePrefKey(), 0);
                }
            }
            DataHelper.Instance.SetLong(pcUpgrade.PcUpgradeType.GetActivePrefKey(), 1);
        }

        private static int GetKind(PcUpgradeType pcUpgradeType) {
            return ((int) pcUpgradeType - 1) % PartKindsCount;
        }
    }
}
