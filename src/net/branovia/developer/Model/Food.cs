/*
 * Store item for food that can be bought more than once. It is never a single item and never shows
 * as activated. Its count comes from FoodUtils, and it can be activated only while FoodUtils
 * reports food on hand. Icons come from the "Food/" folder.
 */
using net.branovia.developer.Utils;
using UnityEngine;

namespace net.branovia.developer.Model
{
    public class Food : PurchaseItem
    {
        /// <summary>
        /// The same description key is passed for both the unlocked and the locked description.
        /// </summary>
        public Food(FoodType foodType, int unlockLevel, string titleKey, string descriptionKey, string iconName, long price1, long price2, params Bonus[] bonuses) : base(unlockLevel, titleKey, descriptionKey, descriptionKey, iconName, "Food/", price1, price2, bonuses)
        {
            FoodType = foodType;
        }

        public FoodType FoodType { get; private set; }

        public override bool Activated
        {
            get
            {
                return false;
            }
        }

        public override bool Activable
        {
            get
            {
                return FoodUtils.HasFood(this);
            }
        }

        public override bool SingleItem
        {
            get
            {
                return false;
            }
        }

        public override long Count
        {
            get
            {
                return FoodUtils.GetFoodCount(this);
            }
        }
    }
}
