/*
 * Pairs a scene type with the list of upgrade types given for that room.
 */
using Model;

namespace net.branovia.developer.Model
{
    public class Room
    {
        public Room(SceneType type, params UpgradeType[] upgradeTypes)
        {
            Type = type;
            UpgradeTypes = upgradeTypes;
        }

        public SceneType Type { get; private set; }
        public UpgradeType[] UpgradeTypes { get; private set; }
    }
}
