/*
 * Extension method that builds the count key for a food type from "food_type_" plus the enum name.
 */
using UnityEngine;

namespace net.branovia.developer.Model
{
    public static class StaticFoodTypeData
    {
        private const string PrefPrefix = "food_type_";

        public static string GetCountPrefKey(this FoodType foodType)
        {
            return PrefPrefix + foodType;
        }
    }
}
