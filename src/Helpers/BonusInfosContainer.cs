/*
 * Maps each listed bonus type to one BonusInfo built once in a static dictionary, pairing the type
 * with a name key string. Callers get entries only through GetBonusInfo, which throws for any type
 * missing from the table instead of returning null.
 */
using System.Collections.Generic;
using net.branovia.developer.Model;
using UnityEngine;

namespace Helpers
{
    public static class BonusInfosContainer
    {
        /// <summary>
        /// Filled at type initialization. A BonusType value with no entry here is not an error
        /// until it is looked up, and then GetBonusInfo throws.
        /// </summary>
        private static Dictionary<BonusType, BonusInfo> _bonusInfos = new Dictionary<BonusType, BonusInfo>
        {
            {
                BonusType.Int, new BonusInfo(BonusType.Int, "bonus_int_name")
            },
            {
                BonusType.CodingSpeed, new BonusInfo(BonusType.CodingSpeed, "bonus_coding_speed_name")
            },
            {
                BonusType.Health, new BonusInfo(BonusType.Health, "bonus_health_name")
            },
            {
                BonusType.MaxHealth, new BonusInfo(BonusType.MaxHealth, "bonus_max_health_name")
            },
            {
                BonusType.Food, new BonusInfo(BonusType.Food, "bonus_food_name")
            },
            {
                BonusType.MaxFood, new BonusInfo(BonusType.MaxFood, "bonus_max_food_name")
            },
            {
                BonusType.Energy, new BonusInfo(BonusType.Energy, "bonus_energy_name")
            },
            {
                BonusType.MaxEnergy, new BonusInfo(BonusType.MaxEnergy, "bonus_max_energy_name")
            },
            {
                BonusType.Popularity, new BonusInfo(BonusType.Popularity, "bonus_popularity_name")
            },
            {
                BonusType.Motherboard, new BonusInfo(BonusType.Motherboard, "bonus_motherboard_name")
            },
            {
                BonusType.CpuCore, new BonusInfo(BonusType.CpuCore, "bonus_cpu_core_name")
            },
            {
                BonusType.CpuFreq, new BonusInfo(BonusType.CpuFreq, "bonus_cpu_freq_name")
            },
            {
                BonusType.Ram, new BonusInfo(BonusType.Ram, "bonus_ram_name")
            },
            {
                BonusType.Hdd, new BonusInfo(BonusType.Hdd, "bonus_hdd_name")
            },
            {
                BonusType.VideoBlocks, new BonusInfo(BonusType.VideoBlocks, "bonus_video_blocks_name")
            },
            {
                BonusType.VideoRam, new BonusInfo(BonusType.VideoRam, "bonus_video_ram_name")
            },
            {
                BonusType.Network, new BonusInfo(BonusType.Network, "bonus_network_name")
            }
        };

        public static BonusInfo GetBonusInfo(BonusType type)
        {
            // The explicit check turns a missing key into an error whose message names the bonus
            // type. A bare indexer would throw a KeyNotFoundException without that detail.
            if (!_bonusInfos.ContainsKey(type))
            {
                throw new System.SystemException("Missing bonus info for type : \"" + type + "\"");
            }
            // Only reached for keys confirmed present, so this indexer cannot throw.
            return _bonusInfos[type];
        }
    }
}
