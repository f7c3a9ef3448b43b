/*
 * Store upgrade identified by UpgradeType. It keeps a parent type and dependency types for
 * callers, separate unlocked and locked description keys, and icons from "Upgrades/". Purchased,
 * purchasable and active state come from UpgradeUtils on every read.
 */
using Helpers;
using Model;
using UnityEngine;
using net.branovia.developer.Utils;

namespace net.branovia.developer.Model
{
    public class Upgrade : PurchaseItem
    {
        public Upgrade(UpgradeType upgradeType, int unlockLevel, string titleKey, string unlockedDescriptionKey,
            string lockedDescriptionKey, string iconName, 
            long price1, long price2, 
            UpgradeType parentUpgradeType, UpgradeType[] depencyUpgradeTypes, params Bonus[] bonuses) : base(unlockLevel,
            titleKey, unlockedDescriptionKey, lockedDescriptionKey, iconName, "Upgrades/", price1, price2, bonuses)
        {
            UpgradeType = upgradeType;
            ParentUpgradeType = parentUpgradeType;
            // The dependency array is stored as passed, without copying it.
            DepencyUpgradeTypes = depencyUpgradeTypes;
        }

        public UpgradeType UpgradeType { get; private set; }

        public UpgradeType ParentUpgradeType { get; private set; }
        public UpgradeType[] DepencyUpgradeTypes { get; private set; }


        public override bool Purchased
        {
            get { return UpgradeUtils.IsUpgradePurchased(UpgradeType); }
        }

        public override bool Purchaseable
        {
            get { return UpgradeUtils.IsUnlockedForPurchase(UpgradeType); }
        }

        public override bool Activated
        {
            get { return UpgradeUtils.IsUpgradeActive(UpgradeType); }
        }

        public override bool Activable
        {
            // Activation requires a purchase first; UpgradeUtils is asked about the activation
            // rule only after that check passes.
            get { return UpgradeUtils.IsUpgradePurchased(UpgradeType) && UpgradeUtils.IsUnlockedForActivating(UpgradeType); }
        }
    }
}
