/*
 * Store item for a PC hardware upgrade, identified by PcUpgradeType and given a dependency type.
 * Purchased, purchasable and activated state are read from PcUpgradeUtils on every access instead
 * of being stored. The upgrade can be activated only once it is purchased and PcUpgradeUtils
 * allows activating it. SumUpChars returns true only for the RAM and HDD tiers. It returns false
 * for None and for the motherboard, CPU, video and network tiers.
 */
using Model;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using UnityEngine;

namespace net.branovia.developer.Model.PcUpgrade
{
    public class PcUpgrade : PurchaseItem
    {
        /// <summary>
        /// These prefixes differ from the ones in StaticPcTypeData, so GetPurchasedPrefName and
        /// GetPurchasedPrefKey produce different keys for the same type.
        /// </summary>
        private const string PurchasedPrefPrefix = "purchased_pc_upgrade_";
        private const string ActivatedPrefPrefix = "active_pc_upgrade_";

        public PcUpgrade(PcUpgradeType pcUpgradeType, int unlockLevel, string titleKey, string descriptionKey, string iconName,
            long price1, long price2, PcUpgradeType depencyUpgrade, params Bonus[] bonuses) : base(unlockLevel,
            titleKey, descriptionKey, descriptionKey, iconName, "PcUpgrades/", price1, price2, bonuses)
        {
            PcUpgradeType = pcUpgradeType;
            DepencyUpgrade = depencyUpgrade;
        }

        public PcUpgradeType PcUpgradeType { get; private set; }

        public PcUpgradeType DepencyUpgrade { get; private set; }

        public override bool Purchased
        {
            get { return PcUpgradeUtils.IsPcUpgradePurchased(PcUpgradeType); }
        }

        public override bool Purchaseable
        {
            get { return PcUpgradeUtils.IsUnlockedForPurchase(this); }
        }

        public override bool Activated
        {
            get { return PcUpgradeUtils.IsPcUpgradeActive(PcUpgradeType); }
        }

        public override bool Activable
        {
            // The && checks the purchase first and skips IsUnlockedForActivating when the upgrade
            // isn't purchased.
            get { return PcUpgradeUtils.IsPcUpgradePurchased(PcUpgradeType) && PcUpgradeUtils.IsUnlockedForActivating(this); }
        }

        public override bool SumUpChars
        {
            get
            {
                switch (PcUpgradeType)
                {
                    case PcUpgradeType.None:
                    case PcUpgradeType.Motherboard1:
                    case PcUpgradeType.Cpu1:
                    case PcUpgradeType.Video1:
                    case PcUpgradeType.Net1:
                    case PcUpgradeType.Motherboard2:
                    case PcUpgradeType.Cpu2:
                    case PcUpgradeType.Video2:
                    case PcUpgradeType.Net2:
                    case PcUpgradeType.Motherboard3:
                    case PcUpgradeType.Cpu3:
                    case PcUpgradeType.Video3:
                    case PcUpgradeType.Net3:
                        return false;
                    case PcUpgradeType.Ram1:
                    case PcUpgradeType.Hdd1:
                    case PcUpgradeType.Ram2:
                    case PcUpgradeType.Hdd2:
                    case PcUpgradeType.Ram3:
                    case PcUpgradeType.Hdd3:
                        return true;
                    default:
                        // Any enum value not listed above throws here, so each new upgrade type
                        // needs a case.
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Example: Cpu2 gives "purchased_pc_upgrade_Cpu2".
        /// </summary>
        public string GetPurchasedPrefName()
        {
            return PurchasedPrefPrefix + PcUpgradeType;
        }

        public string GetActivatedPrefName()
        {
            return ActivatedPrefPrefix + PcUpgradeType;
        }
    }
}
