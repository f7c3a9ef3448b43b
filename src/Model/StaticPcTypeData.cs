/*
 * Extension methods that build key strings for a PC upgrade type, one for purchased state and one
 * for active state, by appending the enum name to a fixed prefix.
 */
using Model;
using UnityEngine;

namespace Model
{
    public static class StaticPcTypeData
    {
        private const string PurchasedPrefPrefix = "purchased__pc_upgrade_type_";
        private const string ActivePrefPrefix = "active_pc_upgrade_type_";

        public static string GetPurchasedPrefKey(this PcUpgradeType pcUpgradeType)
        {
            return PurchasedPrefPrefix + pcUpgradeType;
        }

        public static string GetActivePrefKey(this PcUpgradeType pcUpgradeType)
        {
            return ActivePrefPrefix + pcUpgradeType;
        }
    }
}
