/*
 * Builds the PC catalogue once, when the type initialises. _pcs lists the four PCs. _pcUpgrades
 * maps each part type to its single PcUpgrade. _pcPurchases flattens both, together with the room
 * upgrades from UpgradesContainer, into one buying list. C# runs static field initialisers in the
 * order they are written, so _pcs and _pcUpgrades must stay above _pcPurchases; placed below it,
 * GetPcUpgrade would read a null dictionary during initialisation. Any exception while building
 * the purchase list, such as a PC naming an absent part, makes every later use of the class fail
 * with TypeInitializationException.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using net.branovia.developer.Model;
using PcUpgrade = net.branovia.developer.Model.PcUpgrade.PcUpgrade;

namespace Helpers
{
    /// <summary>
    /// Fixed catalogue of the PCs and their parts. Each PC is a room upgrade with a base config and
    /// the parts that fit it; parts come in three tiers, each gated by its motherboard.
    /// </summary>
    public static class PcsContainer
    {
        /// <summary>
        /// Listed from PC_1 to PC_4, and both GetPcs and the purchase list keep this order. Each PC
        /// takes its PcType, the room upgrade that buys it, a PcConfig of twelve numbers, then any
        /// number of part types. The part lists overlap by tier: PC_1 takes tier 1, PC_2 tiers 1
        /// and 2, PC_3 tiers 2 and 3, and PC_4 tier 3 only. Every part type named here must be a
        /// key of _pcUpgrades, and every room upgrade must be a key in UpgradesContainer, or
        /// initialisation throws.
        /// </summary>
        private static readonly List<Pc> _pcs = new List<Pc>
        {
            new Pc(PcType.PC_1, UpgradeType.ROOM1_PC_1,
                new PcConfig(1, 1000, 524288, 80000, 64, 131072, 1024, 3, 2, 1, 1, 1),
                PcUpgradeType.Motherboard1, PcUpgradeType.Cpu1, PcUpgradeType.Ram1, PcUpgradeType.Hdd1, PcUpgradeType.Video1, PcUpgradeType.Net1),
            new Pc(PcType.PC_2, UpgradeType.ROOM1_PC_2,
                new PcConfig(2, 2000, 2097152, 250000, 256, 524288, 4096, 6, 4, 2, 2, 2),
                PcUpgradeType.Motherboard1, PcUpgradeType.Cpu1, PcUpgradeType.Ram1, PcUpgradeType.Hdd1, PcUpgradeType.Video1, PcUpgradeType.Net1,
                PcUpgradeType.Motherboard2, PcUpgradeType.Cpu2, PcUpgradeType.Ram2, PcUpgradeType.Hdd2, PcUpgradeType.Video2, PcUpgradeType.Net2),
            new Pc(PcType.PC_3, UpgradeType.ROOM2_PC_3,
                new PcConfig(4, 3000, 8388608, 1000000, 1024, 2097152, 16384, 12, 8, 4, 4, 4),
                PcUpgradeType.Motherboard2, PcUpgradeType.Cpu2, PcUpgradeType.Ram2, PcUpgradeType.Hdd2, PcUpgradeType.Video2, PcUpgradeType.Net2,
                PcUpgradeType.Motherboard3, PcUpgradeType.Cpu3, PcUpgradeType.Ram3, PcUpgradeType.Hdd3, PcUpgradeType.Video3, PcUpgradeType.Net3),
            new Pc(PcType.PC_4, UpgradeType.ROOM3_PC_IMAC,
                new PcConfig(8, 4000, 16777216, 2000000, 2048, 8388608, 65536, 24, 16, 8, 8, 8),
                PcUpgradeType.Motherboard3, PcUpgradeType.Cpu3, PcUpgradeType.Ram3, PcUpgradeType.Hdd3, PcUpgradeType.Video3, PcUpgradeType.Net3)
        };

        /// <summary>
        /// Each value is built with the same type as its key. The collection initialiser adds
        /// entries one by one, so a repeated key throws ArgumentException during type
        /// initialisation. The PcUpgradeType just before the bonuses is the motherboard a part is
        /// gated by: tier-n CPU, RAM, HDD, video and network parts name Motherboardn, each
        /// motherboard names the one below it, and Motherboard1 names None. Motherboards give only
        /// an Int bonus (5, 10, 20); every other part adds CodingSpeed next to its hardware bonus.
        /// </summary>
        private static readonly Dictionary<PcUpgradeType, PcUpgrade> _pcUpgrades = new Dictionary<PcUpgradeType, PcUpgrade>
        {
            {
                PcUpgradeType.Motherboard1, new PcUpgrade(PcUpgradeType.Motherboard1, 1, "pc_upgrade_motherboard1_title", "pc_upgrade_motherboard1_description",
                    "motherboard1", 20, 15, PcUpgradeType.None,
                    new Bonus(BonusType.Int, 5))
            },
            {
                PcUpgradeType.Cpu1, new PcUpgrade(PcUpgradeType.Cpu1, 2, "pc_upgrade_cpu1_title", "pc_upgrade_cpu1_description",
                    "cpu1", 41, 19, PcUpgradeType.Motherboard1,
                    new Bonus(BonusType.CpuCore, 2),
                    new Bonus(BonusType.CpuFreq, 1500),
                    new Bonus(BonusType.CodingSpeed, 2))
            },
            {
                PcUpgradeType.Ram1, new PcUpgrade(PcUpgradeType.Ram1, 2, "pc_upgrade_ram1_title", "pc_upgrade_ram1_description",
                    "ram1", 28, 22, PcUpgradeType.Motherboard1,
                    new Bonus(BonusType.Ram, 524288),
                    new Bonus(BonusType.CodingSpeed, 1))
            },
            {
                PcUpgradeType.Hdd1, new PcUpgrade(PcUpgradeType.Hdd1, 3, "pc_upgrade_hdd1_title", "pc_upgrade_hdd1_description",
                    "hdd1", 36, 24, PcUpgradeType.Motherboard1,
                    new Bonus(BonusType.Hdd, 80000),
                    new Bonus(BonusType.CodingSpeed, 1))
            },
            {
                PcUpgradeType.Video1, new PcUpgrade(PcUpgradeType.Video1, 4, "pc_upgrade_video1_title", "pc_upgrade_video1_description",
                    "video1", 53, 27, PcUpgradeType.Motherboard1,
                    new Bonus(BonusType.VideoBlocks, 128),
                    new Bonus(BonusType.VideoRam, 262144),
                    new Bonus(BonusType.CodingSpeed, 1))
            },
            {
                PcUpgradeType.Net1, new PcUpgrade(PcUpgradeType.Net1, 5, "pc_upgrade_net1_title", "pc_upgrade_net1_description",
                    "net1", 44, 36, PcUpgradeType.Motherboard1,
                    new Bonus(BonusType.Network, 2048),
                    new Bonus(BonusType.CodingSpeed, 1))
            },
            {
                PcUpgradeType.Motherboard2, new PcUpgrade(PcUpgradeType.Motherboard2, 8, "pc_upgrade_motherboard2_title", "pc_upgrade_motherboard2_description",
                    "motherboard2", 187, 113, PcUpgradeType.Motherboard1,
                    new Bonus(BonusType.Int, 10))
            },
            {
                PcUpgradeType.Cpu2, new PcUpgrade(PcUpgradeType.Cpu2, 9, "pc_upgrade_cpu2_title", "pc_upgrade_cpu2_description",
                    "cpu2", 412, 188, PcUpgradeType.Motherboard2,
                    new Bonus(BonusType.CpuCore, 4),
                    new Bonus(BonusType.CpuFreq, 2500),
                    new Bonus(BonusType.CodingSpeed, 4))
            },
            {
                PcUpgradeType.Ram2, new PcUpgrade(PcUpgradeType.Ram2, 9, "pc_upgrade_ram2_title", "pc_upgrade_ram2_description",
                    "ram2", 296, 204, PcUpgradeType.Motherboard2,
                    new Bonus(BonusType.Ram, 2097152),
                    new Bonus(BonusType.CodingSpeed, 2))
            },
            {
                PcUpgradeType.Hdd2, new PcUpgrade(PcUpgradeType.Hdd2, 10, "pc_upgrade_hdd2_title", "pc_upgrade_hdd2_description",
                    "hdd2", 341, 259, PcUpgradeType.Motherboard2,
                    new Bonus(BonusType.Hdd, 500000),
                    new Bonus(BonusType.CodingSpeed, 2))
            },
            {
                PcUpgradeType.Video2, new PcUpgrade(PcUpgradeType.Video2, 12, "pc_upgrade_video2_title", "pc_upgrade_video2_description",
                    "video2", 517, 283, PcUpgradeType.Motherboard2,
                    new Bonus(BonusType.VideoBlocks, 512),
                    new Bonus(BonusType.VideoRam, 1048576),
                    new Bonus(BonusType.CodingSpeed, 3))
            },
            {
                PcUpgradeType.Net2, new PcUpgrade(PcUpgradeType.Net2, 14, "pc_upgrade_net2_title", "pc_upgrade_net2_description",
                    "net2", 463, 337, PcUpgradeType.Motherboard2,
                    new Bonus(BonusType.Network, 8192),
                    new Bonus(BonusType.CodingSpeed, 3))
            },
            {
                PcUpgradeType.Motherboard3, new PcUpgrade(PcUpgradeType.Motherboard3, 18, "pc_upgrade_motherboard3_title", "pc_upgrade_motherboard3_description",
                    "motherboard3", 1986, 1014, PcUpgradeType.Motherboard2,
                    new Bonus(BonusType.Int, 20))
            },
            {
                PcUpgradeType.Cpu3, new PcUpgrade(PcUpgradeType.Cpu3, 19, "pc_upgrade_cpu3_title", "pc_upgrade_cpu3_description",
                    "cpu3", 4123, 1877, PcUpgradeType.Motherboard3,
                    new Bonus(BonusType.CpuCore, 8),
                    new Bonus(BonusType.CpuFreq, 3500),
                    new Bonus(BonusType.CodingSpeed, 8))
            },
            {
                PcUpgradeType.Ram3, new PcUpgrade(PcUpgradeType.Ram3, 20, "pc_upgrade_ram3_title", "pc_upgrade_ram3_description",
                    "ram3", 2954, 2046, PcUpgradeType.Motherboard3,
                    new Bonus(BonusType.Ram, 8388608),
                    new Bonus(BonusType.CodingSpeed, 4))
            },
            {
                PcUpgradeType.Hdd3, new PcUpgrade(PcUpgradeType.Hdd3, 22, "pc_upgrade_hdd3_title", "pc_upgrade_hdd3_description",
                    "hdd3", 3517, 2483, PcUpgradeType.Motherboard3,
                    new Bonus(BonusType.Hdd, 2000000),
                    new Bonus(BonusType.CodingSpeed, 4))
            },
            {
                PcUpgradeType.Video3, new PcUpgrade(PcUpgradeType.Video3, 24, "pc_upgrade_video3_title", "pc_upgrade_video3_description",
                    "video3", 5142, 2858, PcUpgradeType.Motherboard3,
                    new Bonus(BonusType.VideoBlocks, 2048),
                    new Bonus(BonusType.VideoRam, 4194304),
                    new Bonus(BonusType.CodingSpeed, 6))
            },
            {
                PcUpgradeType.Net3, new PcUpgrade(PcUpgradeType.Net3, 26, "pc_upgrade_net3_title", "pc_upgrade_net3_description",
                    "net3", 4476, 3524, PcUpgradeType.Motherboard3,
                    new Bonus(BonusType.Network, 32768),
                    new Bonus(BonusType.CodingSpeed, 6))
            }
        };

        /// <summary>
        /// In buying order: each PC, the upgrades that come with it, then the parts of its tier.
        /// </summary>
        private static readonly List<PurchaseItem> _pcPurchases = _pcs
            .SelectMany(pc => new PurchaseItem[] { UpgradesContainer.GetUpgrade(pc.UpgradeType) }
                .Concat(UpgradesContainer.GetChildUpgrades(pc.UpgradeType))
                .Concat(pc.PcUpgradeTypes.Select(GetPcUpgrade)))
            .Distinct()
            .ToList();

        /// <summary>
        /// Returns the shared list itself, PC_1 first; no copy is made per call.
        /// </summary>
        public static IEnumerable<Pc> GetPcs()
        {
            return _pcs;
        }

        /// <summary>
        /// Used by callers and, as a method group, by the _pcPurchases initialiser. It therefore
        /// runs before the class has finished initialising, which works only because _pcUpgrades is
        /// set up earlier.
        /// </summary>
        public static PcUpgrade GetPcUpgrade(PcUpgradeType type)
        {
            // None has no entry, so GetPcUpgrade(PcUpgradeType.None) always takes this branch, as
            // does any value cast from an integer that is not a key.
            if (!_pcUpgrades.ContainsKey(type))
            {
                // The message quotes the enum name; for None it reads Missing pc upgrade for type
                // : "None". A miss is never reported by returning null.
                throw new System.SystemException("Missing pc upgrade for type : \"" + type + "\"");
            }
            // This second lookup cannot miss, because no code writes to _pcUpgrades after
            // initialisation.
            return _pcUpgrades[type];
        }

        /// <summary>
        /// All eighteen parts, six per tier, in the dictionary's enumeration order. Dictionary does
        /// not promise that this order follows the listing above.
        /// </summary>
        public static IEnumerable<PcUpgrade> GetPcUpgrades()
        {
            return _pcUpgrades.Values;
        }

        /// <summary>
        /// The list holds, for each PC, its room upgrade, then the upgrades whose parent it is,
        /// then its parts; Distinct drops later repeats of the same stored entries. Traced: PC_1
        /// gives ROOM1_PC_1 (no children) and six tier-1 parts, 7 items. PC_2 gives ROOM1_PC_2, its
        /// monitor and keyboard, and six tier-2 parts, its tier-1 parts being repeats, 9. PC_3
        /// likewise gives 9 with tier 3. PC_4 gives ROOM3_PC_IMAC, its keyboard, mouse and
        /// ROOM3_MONITOR, and only repeated parts, 4. That is 29 in all.
        /// </summary>
        public static IEnumerable<PurchaseItem> GetPcPurchasesList()
        {
            // Every call returns the same list built at initialisation; nothing rebuilds it, so
            // later purchase state does not change its contents.
            return _pcPurchases;
        }
    }
}
