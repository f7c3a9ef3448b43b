/*
 * Holds a fixed table of the four premium purchases keyed by their type. It hands them out singly
 * by type or all together, and the payment helper searches the full set to match store
 * transactions back to a purchase.
 */
using System.Collections.Generic;
using net.branovia.developer.Model;
using Model;

namespace Helpers {
    public static class PremPurchasesContainer {
        /// <summary>
        /// Each entry repeats its key as the first constructor argument, so adding a type means
        /// writing it in both places.
        /// </summary>
        private static Dictionary<PremPurchaseType, PremPurchase> _premPurchases = new Dictionary<PremPurchaseType, PremPurchase>() {
	        { 
                PremPurchaseType.Pc, 
                new PremPurchase(PremPurchaseType.Pc, "purchase_pc", "prem_purchase_pc_title", "prem_purchase_pc_description", string.Empty, 4.99f)
            },
            { 
                PremPurchaseType.Keyboard, 
                new PremPurchase(PremPurchaseType.Keyboard, "purchase_keyboard", "prem_purchase_keyboard_title", "prem_purchase_keyboard_description", string.Empty, 2.99f)
            },
            { 
                PremPurchaseType.Prem, 
                new PremPurchase(PremPurchaseType.Prem, "purchase_prem", "prem_purchase_prem_title", "prem_purchase_prem_description", "prem", 6.99f)
            },
            { 
                PremPurchaseType.Vip, 
                new PremPurchase(PremPurchaseType.Vip, "purchase_vip", "prem_purchase_vip_title", "prem_purchase_vip_description", "vip", 9.99f)
            }
        };

        /// <summary>
        /// Throws a SystemException rather than returning null when a type has no entry in the
        /// table.
        /// </summary>
        public static PremPurchase GetPremPurchase(PremPurchaseType type) {
            if (!_premPurchases.ContainsKey(type)) {
                throw new System.SystemException("Missing prem purchase for type : \"" + type + "\"");
            }
            return _premPurchases[type];
        }

        /// <summary>
        /// Returns the dictionary's live value collection, whose enumeration order the dictionary
        /// does not define.
        /// </summary>
        public static IEnumerable<PremPurchase> GetPremPurchases() {
            return _premPurchases.Values;
        }
    }
}
