/*
 * Describes a premium store item by type, store SKU, text keys and price, and reads its purchased
 * state from PremPurchaseUtils on every access. The icon name is chosen at read time. For the PC
 * and keyboard types it follows the current PC's upgrade type from PcUpgradeUtils. For every other
 * type it is the name given at construction.
 */
using Model;
using net.branovia.developer.Utils;

namespace net.branovia.developer.Model
{
    public class PremPurchase
    {
        private readonly string _iconName;

        public PremPurchase(PremPurchaseType premPurchaseType, string sku, string titleKey, string descriptionKey, string iconName, float price)
        {
            PremPurchaseType = premPurchaseType;
            Sku = sku;
            TitleKey = titleKey;
            DescriptionKey = descriptionKey;
            _iconName = iconName;
            Price = price;
        }

        public PremPurchaseType PremPurchaseType { get; private set; }
        public string Sku { get; private set; }
        public string TitleKey { get; private set; }
        public string DescriptionKey { get; private set; }

        /// <summary>
        /// Price is a float here, unlike the long prices of in-game store items.
        /// </summary>
        public float Price { get; private set; }

        public bool Purchased
        {
            get { return PremPurchaseUtils.IsPurchased(PremPurchaseType); }
        }

        public string IconName
        {
            get
            {
                switch (PremPurchaseType)
                {
                    case PremPurchaseType.Pc:
                        var pc = PcUpgradeUtils.GetPc();
                        // When there is no current PC, ROOM1_PC_1 is assumed, which lands in the
                        // default icon.
                        switch (pc != null ? pc.UpgradeType : UpgradeType.ROOM1_PC_1)
                        {
                            case UpgradeType.ROOM3_PC_IMAC:
                                return "gold_comp_4";
                            case UpgradeType.ROOM2_PC_3:
                                return "gold_comp_3";
                            // ROOM1_PC_2 gets its own PC icon; every other type, including
                            // ROOM1_PC_1, uses the first one.
                            case UpgradeType.ROOM1_PC_2:
                                return "gold_comp_2";
                            default:
                                return "gold_comp_1";
                        }
                    case PremPurchaseType.Keyboard:
                        var currentPc = PcUpgradeUtils.GetPc();
                        switch (currentPc != null ? currentPc.UpgradeType : UpgradeType.ROOM1_PC_1)
                        {
                            case UpgradeType.ROOM3_PC_IMAC:
                                return "gold_keyboard_4";
                            case UpgradeType.ROOM2_PC_3:
                                return "gold_keyboard_3";
                            // The keyboard has no icon of its own for ROOM1_PC_2, so that type
                            // falls to the default along with ROOM1_PC_1.
                            default:
                                return "gold_keyboard_1";
                        }
                }

                return _iconName;
            }
        }
    }
}
