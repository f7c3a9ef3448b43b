/*
 * Extension method that builds a purchase key for a premium purchase type by appending the enum
 * name to the prefix with no separator.
 */
using UnityEngine;

namespace Model
{
    public static class StaticPremPurchaseTypeData
    {
        private const string PurchasedPrefPrefix = "purchased_prem_purchase";

        public static string GetPurchasedPrefKey(this PremPurchaseType premPurchaseType)
        {
            return PurchasedPrefPrefix + premPurchaseType;
        }
    }
}
