/*
 * Keeps the player's experience, health, food, energy, cash, bank money and popularity as long
 * values in DataHelper, each under its own string key, so the class holds no state of its own and
 * every call reads or writes through DataHelper.Instance. Health, food and energy each pair a
 * current value with a separately stored maximum, which gains pass to AppendLong and which the
 * percent getters divide by. Some changes have side effects: experience that crosses a level
 * threshold broadcasts PLAYER_LEVEL_UP, health reaching 0 runs the hospital routine, and each
 * popularity change is sent to ServicesHelper.
 */
using UnityEngine;
using net.branovia.developer.Helpers;
using net.branovia.developer.Utils;

namespace Helpers
{
    public static class PlayerStateContainer
    {
        /// <summary>
        /// Storage keys for DataHelper. Renaming one makes its getter read a different entry from
        /// the one already written.
        /// </summary>
        private const string ExpPrefName = "player_state_exp";
        private const string HealthPrefName = "player_state_health";
        private const string MaxHealthPrefName = "player_state_max_health";
        /// <summary>
        /// Stored health is scaled by 1000 relative to what is shown, so display getters multiply
        /// by this before CeilToLong; 1500 stored becomes 1.5.
        /// </summary>
        public const float HealthDisplayRatio = 0.001f;
        private const string FoodPrefName = "player_state_food";
        private const string MaxFoodPrefName = "player_state_max_food";
        public const float FoodDisplayRatio = 0.001f;
        private const string EnergyPrefName = "player_state_energy";
        private const string MaxEnergyPrefName = "player_state_max_energy";
        public const float EnergyDisplayRatio = 0.001f;
        private const string CashMoneyPrefName = "player_state_cash_money";
        private const string BankMoneyPrefName = "player_state_bank_money";
        private const string PopularityPrefName = "player_state_popularity";

        public static long GetExp()
        {
            return DataHelper.Instance.GetLong(ExpPrefName);
        }
        
        /// <summary>
        /// Returns progress from the current level's threshold toward the next one. With a current
        /// threshold of 100, a next threshold of 300 and 200 exp, this gives (200 - 100) / (300 -
        /// 100) = 0.5. Once there is no next level, it returns 1.
        /// </summary>
        public static float GetExpPercent()
        {
	        Model.Level nextLevel = LevelsContainer.GetNextLevel();
	        if (nextLevel != null)
	        {
		        Model.Level curLevel = LevelsContainer.GetCurrentLevel();
		        // Casting exp to float makes the whole division floating point, so partial
		        // progress is not truncated to 0.
		        return ( (float) GetExp() - curLevel.Exp ) / ( nextLevel.Exp - curLevel.Exp );
            }
			return 1.0f;
        }

        public static long AddExp(long value)
        {
	        long newExp = DataHelper.Instance.AppendLong(ExpPrefName, value);
			// newExp - value is the experience before this call. A level-up is reported when the
			// level LevelsContainer gives after the append has a threshold above that old value.
			// For example, with a threshold of 500, going from 480 to 530 broadcasts, but going
			// from 520 to 570 does not.
			if ( LevelsContainer.GetCurrentLevel().Exp > newExp - value )
	        {
				Messenger.Broadcast("PLAYER_LEVEL_UP");
				UnityEngine.Debug.Log("[PlayerStateConatiner] AddExp (NewLevel) : l=" + LevelsContainer.GetCurrentLevel().Number + ";cle=" +
				                      LevelsContainer.GetCurrentLevel().Exp + "; ne=" + newExp + "; v=" + value);
	        }

	        return newExp;
        }
        
        public static long GetMaxHealth()
        {
            return DataHelper.Instance.GetLong(MaxHealthPrefName);
        }
        public static long GetMaxHealthForDisplay()
        {
            return MathUtils.CeilToLong(DataHelper.Instance.GetLong(MaxHealthPrefName) * HealthDisplayRatio);
        }
        public static void SetMaxHealth(long maxHealth)
        {
            DataHelper.Instance.SetLong(MaxHealthPrefName, maxHealth);
        }
        public static long GetHealth()
        {
            return DataHelper.Instance.GetLong(HealthPrefName);
        }
        public static long GetHealthForDisplay()
        {
            return MathUtils.CeilToLong(DataHelper.Instance.GetLong(HealthPrefName) * HealthDisplayRatio);
        }
        /// <summary>
        /// When the maximum is 0, float division yields infinity or NaN rather than throwing; the
        /// same holds for food and energy.
        /// </summary>
        public static float GetHealthPercent()
        {
            return (float)GetHealth() / GetMaxHealth();
        }
        public static long AddHealth(long value)
        {
            // Only gains pass the stored maximum to AppendLong; losses pass just 0.
            if (value > 0)
                return DataHelper.Instance.AppendLong(HealthPrefName, value, 0, GetMaxHealth());

            long newHealth = DataHelper.Instance.AppendLong(HealthPrefName, value, 0);
            // Hospitalization runs only when the result is exactly 0 after a loss; gains never
            // trigger it.
            if (newHealth == 0)
                HospitalizePlayer();
            return newHealth;
        }

        /// <summary>
        /// Charges the hospital price from cash, refills health to the maximum, and restores a
        /// tenth of the food and energy maximums. PLAYER_STATE_CHANGED is broadcast last, after all
        /// values are updated.
        /// </summary>
        private static void HospitalizePlayer()
        {
            Messenger.Broadcast("PLAYER_HOSPITALIZED");
            AddCashMoney(-RecreationUtils.GetHospitalizePrice());
            // This goes through AddHealth's positive branch, so it uses the maximum-carrying
            // append rather than the loss path.
            AddHealth(GetMaxHealth());
            // The long cast truncates, so a maximum of 50005 restores 5000.
            AddEnergy((long) (GetMaxEnergy() * 0.1f));
            AddFood((long) (GetMaxFood() * 0.1f));
            Messenger.Broadcast("PLAYER_STATE_CHANGED");
        }

        public static long GetMaxFood()
        {
            return DataHelper.Instance.GetLong(MaxFoodPrefName);
        }
        public static long GetMaxFoodForDisplay()
        {
            return MathUtils.CeilToLong(DataHelper.Instance.GetLong(MaxFoodPrefName) * FoodDisplayRatio);
        }
        public static void SetMaxFood(long maxFood)
        {
            DataHelper.Instance.SetLong(MaxFoodPrefName, maxFood);
        }
        public static long GetFood()
        {
            return DataHelper.Instance.GetLong(FoodPrefName);
        }
        public static long GetFoodForDisplay()
        {
            return MathUtils.CeilToLong(DataHelper.Instance.GetLong(FoodPrefName) * FoodDisplayRatio);
        }
        public static float GetFoodPercent()
        {
            return (float)GetFood() / GetMaxFood();
        }
        public static long AddFood(long value)
        {
            if (value > 0)
                return DataHelper.Instance.AppendLong(FoodPrefName, value, 0, GetMaxFood());
            return DataHelper.Instance.AppendLong(FoodPrefName, value, 0);
        }

        public static long GetMaxEnergy()
        {
            return DataHelper.Instance.GetLong(MaxEnergyPrefName);
        }
        public static long GetMaxEnergyForDisplay()
        {
            return MathUtils.CeilToLong(DataHelper.Instance.GetLong(MaxEnergyPrefName) * EnergyDisplayRatio);
        }
        public static void SetMaxEnergy(long maxEnergy)
        {
            DataHelper.Instance.SetLong(MaxEnergyPrefName, maxEnergy);
        }
        public static long GetEnergy()
        {
	        return DataHelper.Instance.GetLong(EnergyPrefName);
        }
        public static long GetEnergyForDisplay()
        {
            return MathUtils.CeilToLong(DataHelper.Instance.GetLong(EnergyPrefName) * EnergyDisplayRatio);
        }
        public static float GetEnergyPercent()
        {
            return (float)GetEnergy() / GetMaxEnergy();
        }
        public static long AddEnergy(long value)
        {
            if (value > 0)
                return DataHelper.Instance.AppendLong(EnergyPrefName, value, 0, GetMaxEnergy());
            return DataHelper.Instance.AppendLong(EnergyPrefName, value, 0);
        }

        public static long GetCashMoney()
        {
            return DataHelper.Instance.GetLong(CashMoneyPrefName);
        }
        /// <summary>
        /// Returns a constant 1 whatever the balance is; GetPopularityPercent does the same.
        /// </summary>
        public static float GetCashMoneyPercent()
        {
            return 1;
        }
        public static long AddCashMoney(long value)
        {
            return DataHelper.Instance.AppendLong(CashMoneyPrefName, value);
        }

        public static long GetBankMoney()
        {
            return DataHelper.Instance.GetLong(BankMoneyPrefName);
        }
        public static long AddBankMoney(long value)
        {
            return DataHelper.Instance.AppendLong(BankMoneyPrefName, value);
        }

        public static long GetPopularity()
        {
            return DataHelper.Instance.GetLong(PopularityPrefName);
        }
        public static float GetPopularityPercent()
        {
            return 1;
        }
        public static long AddPopularity(long value)
        {
            long result = DataHelper.Instance.AppendLong(PopularityPrefName, value);
            // Sends the new total that AppendLong returned, not the delta, after it has been
            // stored.
            ServicesHelper.Instance.SendPopularity(result);

            return result;
        }
    }
}
