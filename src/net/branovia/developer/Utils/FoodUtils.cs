/*
 * Keeps a count for each food type in DataHelper under a key from StaticFoodTypeData. Buying and
 * consuming change that count; consuming also applies the food's bonuses and announces a player
 * state change.
 */
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;

namespace net.branovia.developer.Utils
{
    public static class FoodUtils
    {
        public static bool HasFood(Food food)
        {
            return HasFood(food.FoodType);
        }

        public static bool HasFood(FoodType type)
        {
            return GetFoodCount(type) > 0;
        }

        public static long GetFoodCount(Food food)
        {
            return GetFoodCount(food.FoodType);
        }

        public static long GetFoodCount(FoodType type)
        {
            return DataHelper.Instance.GetLong(StaticFoodTypeData.GetCountPrefKey(type));
        }

        /// <summary>
        /// The count is added to the stored total for this food's type.
        /// </summary>
        public static void BuyFood(Food food, long count)
        {
            DataHelper.Instance.AppendLong(StaticFoodTypeData.GetCountPrefKey(food.FoodType), count);
        }

        /// <summary>
        /// Steps run in order: stock is lowered, scaled bonuses are applied, then
        /// PLAYER_STATE_CHANGED is broadcast, so listeners see the updated values. Example:
        /// consuming 2 of a food with a Food bonus of 20 lowers its count by 2 and adds 40 food.
        /// </summary>
        public static void ConsumeFood(Food food, long count)
        {
            DataHelper.Instance.AppendLong(StaticFoodTypeData.GetCountPrefKey(food.FoodType), -count);
            BonusesUtils.ApplyFoodBonuses(food, count);

            Messenger.Broadcast("PLAYER_STATE_CHANGED");
        }
    }
}
