/*
 * Extension methods that build the purchased and active key strings for an UpgradeType by
 * appending the enum name to a prefix. Example: ROOM1_PC_2 gives
 * "purchased_upgrade_type_ROOM1_PC_2".
 */
using Model;
using UnityEngine;

namespace net.branovia.developer.Model
{
    public static class StaticUpgradeTypeData
    {
        private const string PurchasedPrefPrefix = "purchased_upgrade_type_";
        private const string ActivePrefPrefix = "active_upgrade_type_";

        public static string GetPurchasedPrefKey(this UpgradeType upgradeType)
        {
            return PurchasedPrefPrefix + upgradeType;
        }

        public static string GetActivePrefKey(this UpgradeType upgradeType)
        {
            return ActivePrefPrefix + upgradeType;
        }
    }
}
