/*
 * Describes a PC model with its type, its upgrade type and a list of PC upgrade types. The stored
 * configuration is never handed out directly: Config returns a new copy on each read, so changes
 * to that copy don't reach the Pc.
 */
using Model;

namespace net.branovia.developer.Model
{
    public class Pc
    {
        private readonly PcConfig _config;

        public Pc(PcType type, UpgradeType upgradeType, PcConfig config, params PcUpgradeType[] pcUpgradeTypes)
        {
            Type = type;
            UpgradeType = upgradeType;
            _config = config;
            PcUpgradeTypes = pcUpgradeTypes;
        }

        public PcType Type { get; private set; }
        public UpgradeType UpgradeType { get; private set; }

        public PcConfig Config
        {
            get { return new PcConfig(_config); }
        }
        public PcUpgradeType[] PcUpgradeTypes { get; private set; }
    }
}
