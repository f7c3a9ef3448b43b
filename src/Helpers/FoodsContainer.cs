/*
 * Holds a fixed catalog of ten foods keyed by FoodType. Each food carries a Food bonus and an Int
 * bonus, and both grow down the list: Food1 gives 1000 and 5, Food10 gives 200000 and 500. GetFood
 * is a checked single lookup. GetActivableFoods lazily filters the catalog on Activable, and
 * GetAllFoods hands out the dictionary's values directly.
 */
using System.Collections.Generic;
using net.branovia.developer.Model;

namespace Helpers
{
    public static class FoodsContainer
    {
        /// <summary>
        /// Each key repeats the FoodType passed as the first constructor argument, so a lookup
        /// returns the food of that type. The numeric arguments are interpreted by Food itself.
        /// </summary>
        private static Dictionary<FoodType, Food> _foods = new Dictionary<FoodType, Food>
        {
            {
                FoodType.Food1, new Food(FoodType.Food1, 0, "food1_title", "food1_description", "food_1", 5, 0,
                    new Bonus(BonusType.Food, 1000), new Bonus(BonusType.Int, 5))
            },
            {
                FoodType.Food2, new Food(FoodType.Food2, 1, "food2_title", "food2_description", "food_2", 5, 10,
                    new Bonus(BonusType.Food, 3000), new Bonus(BonusType.Int, 15))
            },
            {
                FoodType.Food3, new Food(FoodType.Food3, 2, "food3_title", "food3_description", "food_3", 11, 14,
                    new Bonus(BonusType.Food, 5000), new Bonus(BonusType.Int, 25))
            },
            {
                FoodType.Food4, new Food(FoodType.Food4, 5, "food4_title", "food4_description", "food_4", 12, 38,
                    new Bonus(BonusType.Food, 10000), new Bonus(BonusType.Int, 50))
            },
            {
                FoodType.Food5, new Food(FoodType.Food5, 8, "food5_title", "food5_description", "food_5", 34, 41,
                    new Bonus(BonusType.Food, 15000), new Bonus(BonusType.Int, 75))
            },
            {
                FoodType.Food6, new Food(FoodType.Food6, 12, "food6_title", "food6_description", "food_6", 49, 51,
                    new Bonus(BonusType.Food, 20000), new Bonus(BonusType.Int, 100))
            },
            {
                FoodType.Food7, new Food(FoodType.Food7, 16, "food7_title", "food7_description", "food_7", 37, 113,
                    new Bonus(BonusType.Food, 30000), new Bonus(BonusType.Int, 150))
            },
            {
                FoodType.Food8, new Food(FoodType.Food8, 20, "food8_title", "food8_description", "food_8", 49, 151,
                    new Bonus(BonusType.Food, 40000), new Bonus(BonusType.Int, 200))
            },
            {
                FoodType.Food9, new Food(FoodType.Food9, 25, "food9_title", "food9_description", "food_9", 177, 173,
                    new Bonus(BonusType.Food, 70000), new Bonus(BonusType.Int, 350))
            },
            {
                FoodType.Food10, new Food(FoodType.Food10, 30, "food10_title", "food10_description", "food_10", 495, 505,
                    new Bonus(BonusType.Food, 200000), new Bonus(BonusType.Int, 500))
            }
        };

        public static Food GetFood(FoodType type)
        {
            // As in BonusInfosContainer, an unlisted type raises an exception naming the type
            // rather than returning null.
            if (!_foods.ContainsKey(type))
            {
                throw new System.SystemException("Missing food for type : \"" + type + "\"");
            }
            return _foods[type];
        }

        /// <summary>
        /// Iterator method: nothing runs until the result is enumerated. Activable is read again on
        /// every enumeration. Dictionary enumeration order is not part of its contract, so callers
        /// that need a fixed order must sort.
        /// </summary>
        public static IEnumerable<Food> GetActivableFoods()
        {
            foreach (var foodData in _foods.Values)
            {
                if (foodData.Activable)
                {
                    yield return foodData;
                }
            }

        }

        public static IEnumerable<Food> GetAllFoods()
        {
            // Returns the dictionary's live value collection, a view of the catalog rather than a
            // separate list.
            return _foods.Values;
        }
    }
}
