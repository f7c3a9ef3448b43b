using System.Collections.Generic;
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;

namespace net.branovia.developer.Utils {
    /// <summary>
    /// Purchased and active flags of the room upgrades, kept as DataHelper longs under the keys of
    /// StaticUpgradeTypeData, and the rules that unlock buying and applying them.
    /// </summary>
    public static class UpgradeUtils {
        /// <summary>
        /// Max stats before any upgrade, in thousandths like every stat: 5 shown for each.
        /// </summary>
        private const long BaseMaxHealth = 5000;
        private const long BaseMaxFood = 5000;
        private const long BaseMaxEnergy = 5000;

        /// <summary>
        /// Upgrades of one group replace each other: applying one takes the others, with their
        /// children, out of use. Books and trophies add up and are in no group.
        /// </summary>
        private static readonly UpgradeType[][] ReplacingGroups = {
            new[] { UpgradeType.ROOM1, UpgradeType.ROOM2, UpgradeType.ROOM3 },
            new[] { UpgradeType.ROOM1_TABLE_1, UpgradeType.ROOM2_TABLE_2, UpgradeType.ROOM3_TABLE_3 },
            new[] { UpgradeType.ROOM1_PC_1, UpgradeType.ROOM1_PC_2, UpgradeType.ROOM2_PC_3, UpgradeType.ROOM3_PC_IMAC },
            new[] { UpgradeType.ROOM1_BOOKCASE_1, UpgradeType.ROOM2_BOOKCASE_2, UpgradeType.ROOM3_BOOKCASE_3 },
            new[] { UpgradeType.ROOM1_PHONE_1, UpgradeType.ROOM2_PHONE_2, UpgradeType.ROOM3_PHONE_4 },
            new[] { UpgradeType.ROOM1_FRIDGE_1, UpgradeType.ROOM2_FRIDGE_2, UpgradeType.ROOM3_FRIDGE_3 },
            new[] { UpgradeType.ROOM1_LAMP_1, UpgradeType.ROOM2_LAMP_2, UpgradeType.ROOM3_LAMP_3, UpgradeType.ROOM3_LAMP_4 },
            new[] { UpgradeType.ROOM1_KETTLE_1, UpgradeType.ROOM2_KETTLE_2 },
            new[] { UpgradeType.ROOM2_TABLET_1, UpgradeType.ROOM3_TABLET_2, UpgradeType.ROOM3_IPAD }
        };

        private static readonly Dictionary<UpgradeType, SceneType> RoomUpgrades = new Dictionary<UpgradeType, SceneType> {
            { UpgradeType.ROOM1, SceneType.Room1 },
            { UpgradeType.ROOM2, SceneType.Room2 },
            { UpgradeType.ROOM3, SceneType.Room3 }
        };

        /// <summary>
        /// What a room comes with: owned, to be applied by the player. Room1's table and first PC are
        /// not sold in the shop.
        /// </summary>
        private static readonly Dictionary<SceneType, UpgradeType[]> RoomStartingItems = new Dictionary<SceneType, UpgradeType[]> {
            { SceneType.Room1, new[] { UpgradeType.ROOM1_TABLE_1, UpgradeType.ROOM1_PC_1 } }
        };

        /// <summary>
        /// Max health, food and energy are the base values plus the bonuses of every active upgrade.
        /// </summary>
        public static void UpdateUpgrades() {
            long maxHealth = BaseMaxHealth;
            long maxFood = BaseMaxFood;
            long maxEnergy = BaseMaxEnergy;
            foreach (Upgrade upgrade in UpgradesContainer.GetUpgrades().Where(upgrade => upgrade.Activated)) {
                BonusesUtils.ApplyUpgrade(ref maxHealth, ref maxFood, ref maxEnergy, upgrade);
            }
            PlayerStateContainer.SetMaxHealth(maxHealth);
            PlayerStateContainer.SetMaxFood(maxFood);
            PlayerStateContainer.SetMaxEnergy(maxEnergy);
        }

        /// <summary>
        /// The current room becomes owned and applied, and its starting items owned.
        /// </summary>
        public static void OnRoomPaid() {
            SceneType roomType = GetCurrentRoom().Type;
            UpgradeType roomUpgrade = RoomUpgrades.First(pair => pair.Value == roomType).Key;
            SetUpgradePurchased(roomUpgrade);
            ActivateUpgrade(roomUpgrade);
            UpgradeType[] startingItems;
            if (RoomStartingItems.TryGetValue(roomType, out startingItems)) {
                foreach (UpgradeType upgradeType in startingItems) {
                    SetUpgradePurchased(upgradeType);
                }
            }
        }

        public static bool IsUpgradePurchased(UpgradeType upgradeType) {
            return DataHelper.Instance.GetLong(upgradeType.GetPurchasedPrefKey()) > 0;
        }

        public static bool IsUpgradeActive(UpgradeType upgradeType) {
            return DataHelper.Instance.GetLong(upgradeType.GetActivePrefKey()) > 0;
        }

        /// <summary>
        /// An upgrade with a parent comes with its parent, so it is unlocked when the parent is (its
        /// card has no buy button of its own). Otherwise every dependency must be owned, the level
        /// reached and the required conference won.
        /// </summary>
        public static bool IsUnlockedForPurchase(UpgradeType upgradeType) {
            Upgrade upgrade = UpgradesContainer.GetUpgrade(upgradeType);
            if (upgrade.ParentUpgradeType != UpgradeType.NONE) {
                return IsUnlockedForPurchase(upgrade.ParentUpgradeType);
            }
            return upgrade.DepencyUpgradeTypes.All(IsUpgradePurchased)
                && upgrade.UnlockedByLevel
                && ReqConfCompetitionContainer.Get(upgradeType) == null;
        }

        /// <summary>
        /// An owned upgrade can be applied once its parent is applied, its dependencies are owned and
        /// the level is reached.
        /// </summary>
        public static bool IsUnlockedForActivating(UpgradeType upgradeType) {
            Upgrade upgrade = UpgradesContainer.GetUpgrade(upgradeType);
            return (upgrade.ParentUpgradeType == UpgradeType.NONE || IsUpgradeActive(upgrade.ParentUpgradeType))
                && upgrade.DepencyUpgradeTypes.All(IsUpgradePurchased)
                && upgrade.UnlockedByLevel;
        }

        /// <summary>
        /// Marks the upgrade owned, with the upgrades that come with it.
        /// </summary>
        public static void SetUpgradePurchased(UpgradeType upgradeType) {
            DataHelper.Instance.SetLong(upgradeType.GetPurchasedPrefKey(), 1);
            foreach (Upgrade child in UpgradesContainer.GetChildUpgrades(upgradeType)) {
                DataHelper.Instance.SetLong(child.UpgradeType.GetPurchasedPrefKey(), 1);
            }
        }

        /// <summary>
        /// Applies the upgrade with its children, takes the upgrades it replaces out of use and
        /// recomputes the max stats.
        /// </summary>
        public static void ActivateUpgrade(UpgradeType upgradeType) {
            foreach (UpgradeType replaced in ReplacingGroups.Where(group => group.Contains(upgradeType)).SelectMany(group => group)) {
                if (replaced != upgradeType) {
                    SetActive(replaced, false);
                }
            }
            SetActive(upgradeType, true);
            UpdateUpgrades();
        }

        /// <summary>
        /// The room of the highest applied room upgrade, Room1 when none is applied.
        /// </summary>
        public static Room GetCurrentRoom() {
            UpgradeType roomUpgrade = RoomUpgrades.Keys.LastOrDefault(IsUpgradeActive);
            return RoomsContainer.GetRoom(roomUpgrade == UpgradeType.NONE ? SceneType.Room1 : RoomUpgrades[roomUpgrade]);
        }

        /// <summary>
        /// The first upgrade of the current room's list not owned yet, or null when all are.
        /// </summary>
        public static Upgrade GetNextUpgrade() {
            return UpgradesContainer.GetUpgrades(GetCurrentRoom().UpgradeTypes).FirstOrDefault(upgrade => !upgrade.Purchased);
        }

        private static void SetActive(UpgradeType upgradeType, bool active) {
            DataHelper.Instance.SetLong(upgradeType.GetActivePrefKey(), active ? 1 : 0);
            foreach (Upgrade child in UpgradesContainer.GetChildUpgrades(upgradeType)) {
                DataHelper.Instance.SetLong(child.UpgradeType.GetActivePrefKey(), active ? 1 : 0);
            }
        }
    }
}
