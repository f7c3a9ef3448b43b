/*
 * Applies lists of typed bonuses from game model objects to player data. ApplyUpgrade adds to
 * three limits the caller passes by reference. ApplyPcUpgrade edits a PcConfig in place, either
 * adding to or overwriting its hardware values. ApplyFoodBonuses and ApplyRecreationBonuses pass
 * values straight to PlayerStateContainer. Every method throws ArgumentOutOfRangeException on a
 * bonus type it does not handle, and bonuses earlier in the same list stay applied when that
 * happens.
 */
using System;
using System.Linq;
using net.branovia.developer.Model;
using UnityEngine;

namespace net.branovia.developer.Utils
{
    public static class BonusesUtils
    {
        /// <summary>
        /// Results go back through the ref parameters, so the caller's own variables change.
        /// Example: maxHealth 100 with bonuses MaxHealth 10 and MaxHealth 5 ends at 115, while
        /// maxFood and maxEnergy stay the same.
        /// </summary>
        public static void ApplyUpgrade(ref long maxHealth, ref long maxFood, ref long maxEnergy, Upgrade upgrade)
        {
            foreach (var bonus in upgrade.Bonuses)
            {
                switch (bonus.Type)
                {
                    case BonusType.MaxHealth:
                        maxHealth += bonus.Value;
                        break;
                    case BonusType.MaxFood:
                        maxFood += bonus.Value;
                        break;

                    case BonusType.MaxEnergy:
                        maxEnergy += bonus.Value;
                        break;

                    // Popularity, Int and CodingSpeed are listed without effect so that upgrades
                    // carrying them pass through here instead of reaching the default throw.
                    case BonusType.Popularity:
                        break;

                    case BonusType.Int:
                        break;

                    case BonusType.CodingSpeed:
                        break;

                    default:
                        // The exception message carries only the bonus type name.
                        throw new ArgumentOutOfRangeException(bonus.Type.ToString());
                }
            }
        }

        /// <summary>
        /// The config passed in is changed directly and nothing is returned.
        /// </summary>
        public static void ApplyPcUpgrade(global::Model.PcConfig config, Model.PcUpgrade.PcUpgrade pcUpgrade)
        {
            // An upgrade with no bonuses leaves the config as it is.
            if (pcUpgrade.Bonuses.Length == 0)
            {
                return;
            }

            foreach (var bonus in pcUpgrade.Bonuses)
            {
                // SumUpChars belongs to the whole upgrade, so every bonus in the list takes the
                // same branch. Example: with RamKBytes at 1024 and a Ram bonus of 512, summing
                // gives 1536 and overwriting gives 512.
                if (pcUpgrade.SumUpChars)
                {
                    switch (bonus.Type)
                    {
                        case BonusType.CpuCore:
                            config.CpuCoreCount += bonus.Value;
                            break;
                        case BonusType.CpuFreq:
                            config.CpuFreqMhz += bonus.Value;
                            break;
                        case BonusType.Ram:
                            config.RamKBytes += bonus.Value;
                            break;
                        case BonusType.Hdd:
                            config.HddMBytes += bonus.Value;
                            break;
                        case BonusType.VideoBlocks:
                            config.VideoBlocks += bonus.Value;
                            break;
                        case BonusType.VideoRam:
                            config.VideoRamKBytes += bonus.Value;
                            break;
                        case BonusType.Network:
                            config.NetKbytesSec += bonus.Value;
                            break;

                        // Coding speed is not a single field. It goes to the coding bonus of the
                        // component family named by PcUpgradeType (Cpu, Ram, Hdd, Video or Net,
                        // each at tiers 1 to 3) and is added through that bonus's Value.
                        case BonusType.CodingSpeed:
                            if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Cpu1 ||
                                pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Cpu2 ||
                                pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Cpu3)
                            {
                                config.CpuCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Ram1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Ram2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Ram3)
                            {
                                config.RamCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Hdd1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Hdd2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Hdd3)
                            {
                                config.HddCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Video1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Video2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Video3)
                            {
                                config.VideoCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Net1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Net2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Net3)
                            {
                                config.NetCodingBonus.Value += bonus.Value;
                            } 
                            else
                            {
                                // Any other upgrade type only logs its type, this bonus type and
                                // the full list of bonus types, then changes nothing; the break
                                // that follows keeps it from throwing.
                                Debug.Log (pcUpgrade.PcUpgradeType + " - " + bonus.Type + " - " + string.Join("; ", pcUpgrade.Bonuses.Select(b => b.Type.ToString()).ToArray()));
                            }
                            break;

                        // Int is accepted here but has no effect on the config.
                        case BonusType.Int:
                            break;

                        // Types that belong to other bonus sources, such as MaxHealth or Food, end
                        // up here and stop the loop.
                        default:
                            throw new ArgumentOutOfRangeException(bonus.Type.ToString());
                    }
                }
                else
                {
                    // In overwrite mode, if a list has two bonuses of the same hardware type, the
                    // later one wins.
                    switch (bonus.Type)
                    {
                        case BonusType.CpuCore:
                            config.CpuCoreCount = bonus.Value;
                            break;
                        case BonusType.CpuFreq:
                            config.CpuFreqMhz = bonus.Value;
                            break;
                        case BonusType.Ram:
                            config.RamKBytes = bonus.Value;
                            break;
                        case BonusType.Hdd:
                            config.HddMBytes = bonus.Value;
                            break;
                        case BonusType.VideoBlocks:
                            config.VideoBlocks = bonus.Value;
                            break;
                        case BonusType.VideoRam:
                            config.VideoRamKBytes = bonus.Value;
                            break;
                        case BonusType.Network:
                            config.NetKbytesSec = bonus.Value;
                            break;

                        // Unlike the hardware values above, coding speed is still added in
                        // overwrite mode, so applying the same upgrade twice counts its coding
                        // bonus twice.
                        case BonusType.CodingSpeed:
                            if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Cpu1 ||
                                pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Cpu2 ||
                                pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Cpu3)
                            {
                                config.CpuCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Ram1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Ram2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Ram3)
                            {
                                config.RamCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Hdd1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Hdd2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Hdd3)
                            {
                                config.HddCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Video1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Video2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Video3)
                            {
                                config.VideoCodingBonus.Value += bonus.Value;
                            }
                            else if (pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Net1 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Net2 ||
                                     pcUpgrade.PcUpgradeType == global::Model.PcUpgradeType.Net3)
                            {
                                config.NetCodingBonus.Value += bonus.Value;
                              
                            } 
                            else
                            {
                                Debug.Log (pcUpgrade.PcUpgradeType + " - " + bonus.Type + " - " + string.Join("; ", pcUpgrade.Bonuses.Select(b => b.Type.ToString()).ToArray()));
                            }
                            break;

                        case BonusType.Int:
                            break;

                        default:
                            throw new ArgumentOutOfRangeException(bonus.Type.ToString());
                    }
                }

            }
        }

        /// <summary>
        /// Each bonus value is scaled by count before it is applied. Example: a Food bonus of 20
        /// with count 3 calls AddFood(60), and count 0 adds nothing.
        /// </summary>
        public static void ApplyFoodBonuses(Food food, long count)
        {
            foreach (var bonus in food.Bonuses)
            {
                switch (bonus.Type)
                {
                    case BonusType.Food:
                        global::Helpers.PlayerStateContainer.AddFood(bonus.Value * count);
                        break;
                    
                    case BonusType.Int:
                        global::Helpers.PlayerStateContainer.AddExp(bonus.Value * count);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(bonus.Type.ToString());
                }
            }
        }

        /// <summary>
        /// Recreation bonuses are applied once each, with no scaling: Health, Energy and Int go to
        /// their own PlayerStateContainer calls.
        /// </summary>
        public static void ApplyRecreationBonuses(Recreation recreation)
        {
            foreach (var bonus in recreation.Bonuses)
            {
                switch (bonus.Type)
                {
                    case BonusType.Health:
                        global::Helpers.PlayerStateContainer.AddHealth(bonus.Value);
                        break;
                    
                    case BonusType.Energy:
                        global::Helpers.PlayerStateContainer.AddEnergy(bonus.Value);
                        break;
                    
                    case BonusType.Int:
                        global::Helpers.PlayerStateContainer.AddExp(bonus.Value);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(bonus.Type.ToString());
                }
            }
        }
    }
}
