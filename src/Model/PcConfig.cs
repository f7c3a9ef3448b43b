/*
 * Holds a PC's hardware figures and five coding-speed bonuses, one for each component. The copy
 * constructor builds new Bonus objects from the source's values, so a copy can be changed without
 * affecting the original's bonuses. Pc uses this constructor to hand out copies of its
 * configuration.
 */
using net.branovia.developer.Model;

namespace Model
{
    public class PcConfig
    {
        /// <summary>
        /// Each raw bonus number is wrapped as a CodingSpeed Bonus, whatever component it belongs
        /// to.
        /// </summary>
        public PcConfig(long cpuCoreCount, long cpuFreqMhz, long ramKBytes, long hddMBytes, long videoBlocks, long videoRamKBytes, long netKbytesSec, long cpuCodingBonus, long ramCodingBonus, long hddCodingBonus, long videoCodingBonus, long netCodingBonus)
        {
            CpuCoreCount = cpuCoreCount;
            CpuFreqMhz = cpuFreqMhz;
            RamKBytes = ramKBytes;
            HddMBytes = hddMBytes;
            VideoBlocks = videoBlocks;
            VideoRamKBytes = videoRamKBytes;
            NetKbytesSec = netKbytesSec;

            CpuCodingBonus = new Bonus(BonusType.CodingSpeed, cpuCodingBonus);
            RamCodingBonus = new Bonus(BonusType.CodingSpeed, ramCodingBonus);
            HddCodingBonus = new Bonus(BonusType.CodingSpeed, hddCodingBonus);
            VideoCodingBonus = new Bonus(BonusType.CodingSpeed, videoCodingBonus);
            NetCodingBonus = new Bonus(BonusType.CodingSpeed, netCodingBonus);
        }

        public PcConfig(PcConfig config)
        {
            CpuCoreCount = config.CpuCoreCount;
            CpuFreqMhz = config.CpuFreqMhz;
            RamKBytes = config.RamKBytes;
            HddMBytes = config.HddMBytes;
            VideoBlocks = config.VideoBlocks;
            VideoRamKBytes = config.VideoRamKBytes;
            NetKbytesSec = config.NetKbytesSec;

            // Only Value is copied. The type is always set to CodingSpeed, so a source bonus whose
            // Type was changed comes back as CodingSpeed.
            CpuCodingBonus = new Bonus(BonusType.CodingSpeed, config.CpuCodingBonus.Value);
            RamCodingBonus = new Bonus(BonusType.CodingSpeed, config.RamCodingBonus.Value);
            HddCodingBonus = new Bonus(BonusType.CodingSpeed, config.HddCodingBonus.Value);
            VideoCodingBonus = new Bonus(BonusType.CodingSpeed, config.VideoCodingBonus.Value);
            NetCodingBonus = new Bonus(BonusType.CodingSpeed, config.NetCodingBonus.Value);
        }

        public long CpuCoreCount { get; set; }
        public long CpuFreqMhz { get; set; }
        public long RamKBytes { get; set; }
        public long HddMBytes { get; set; }
        public long VideoBlocks { get; set; }
        public long VideoRamKBytes { get; set; }
        public long NetKbytesSec { get; set; }
        /// <summary>
        /// The setters are public, so a bonus can be replaced. A null bonus would make the copy
        /// constructor throw when it reads Value.
        /// </summary>
        public Bonus CpuCodingBonus { get; set; }
        public Bonus RamCodingBonus { get; set; }
        public Bonus HddCodingBonus { get; set; }
        public Bonus VideoCodingBonus { get; set; }
        public Bonus NetCodingBonus { get; set; }
    }
}
