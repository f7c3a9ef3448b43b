/*
 * Pairs a bonus type with a raw value and converts the value for display. Most types show the
 * value unchanged. Health, food and energy, along with their maximums, are scaled by a ratio from
 * PlayerStateContainer and rounded through MathUtils.
 */
using Helpers;
using net.branovia.developer.Utils;

namespace net.branovia.developer.Model
{
    public class Bonus
    {
        public Bonus(BonusType type, long value)
        {
            Type = type;
            Value = value;
        }

        public BonusType Type { get; set; }
        public long Value { get; set; }
        
        public  long GetDisplayValue()
        {
            switch (Type)
            {
                case BonusType.Int:
                case BonusType.CodingSpeed:
                case BonusType.Popularity:
                case BonusType.Motherboard:
                case BonusType.CpuCore:
                case BonusType.CpuFreq:
                case BonusType.Ram:
                case BonusType.Hdd:
                case BonusType.VideoBlocks:
                case BonusType.VideoRam:
                case BonusType.Network:
                    return Value;
                case BonusType.Health:
                case BonusType.MaxHealth:
                    return MathUtils.RoundToLong(Value*PlayerStateContainer.HealthDisplayRatio);
                case BonusType.Food:
                case BonusType.MaxFood:
                    return MathUtils.RoundToLong(Value*PlayerStateContainer.FoodDisplayRatio);
                case BonusType.Energy:
                case BonusType.MaxEnergy:
                    return MathUtils.RoundToLong(Value*PlayerStateContainer.EnergyDisplayRatio);
            }
           // Any type not listed in the switch displays as 0 instead of throwing, so a new
           // BonusType added without a case here shows zero.
           return 0; 
        }
    }
}
