/*
 * Store item for recreation, tagged with a RecreationType. It uses the same description key for
 * locked and unlocked text, takes icons from "Recreation/", and keeps PurchaseItem's default
 * state.
 */
using Model;

namespace net.branovia.developer.Model
{
    public class Recreation : PurchaseItem
    {
        public Recreation(RecreationType type, int unlockLevel, string titleKey, string descriptionKey, string iconName,
            long price1, long price2, params Bonus[] bonuses) : base(unlockLevel, titleKey, descriptionKey,
            descriptionKey, iconName, "Recreation/", price1, price2, bonuses)
        {
            Type = type;
        }

        public RecreationType Type { get; private set; }
    }
}
