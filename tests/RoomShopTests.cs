/*
 * Covers the shop and the room's upgrade, food and healing dialogs. Tests drive them through Run
 * and check the results in UpgradeUtils, FoodUtils, PcUpgradeUtils and PlayerStateContainer. Most
 * tests first set purchases with SetUpgradePurchased or exp with AddExp, then press _actionButton
 * in a dialog. Unlock rules are checked directly: an upgrade can need another upgrade, a level,
 * the upgrade named by a conference or competition requirement, or an active parent, and a PC part
 * needs the part it depends on and an active PC. Levels are looked up in LevelsContainer, so the
 * exp needed follows the level table.
 */
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.Dialogs;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RoomShopTests : GameTest
    {
        public RoomShopTests()
        {
            // Dismisses the dialog a new game opens with.
            Run("click _okButton");
        }

        [Fact]
        public void TheShopSellsWhatCashCoversAndSaysNoToTheRest()
        {
            // The first upgrade costs 10 of the starting 100 cash and 50 of the 5000 energy.
            Run("call CommonScene.ChangeScene Shop");
            Run("click Upgrades");
            Run("click _actionButton");

            Assert.True(UpgradeUtils.IsUpgradePurchased(UpgradeType.ROOM1_BOOKCASE_1));
            Assert.Equal(90, PlayerStateContainer.GetCashMoney());
            Assert.Equal(4950, PlayerStateContainer.GetEnergy());

            // The first food costs 5, taking cash from 90 to 85.
            Run("click Food");
            Run("click _actionButton");
            Assert.Equal(1, FoodUtils.GetFoodCount(FoodType.Food1));
            Assert.Equal(85, PlayerStateContainer.GetCashMoney());

            // Cuts cash to 4, one short of another food at 5, so the buy is refused and nothing
            // changes.
            PlayerStateContainer.AddCashMoney(-81);
            Run("click _actionButton");
            Assert.Contains(TextOf("no_enough_money_title"), Run("show"));
            Assert.Equal(1, FoodUtils.GetFoodCount(FoodType.Food1));
            Assert.Equal(4, PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void ApplyingAnUpgradeShowsItAndAddsItsBonusesToTheMaxStats()
        {
            UpgradeUtils.SetUpgradePurchased(UpgradeType.ROOM1_BOOKCASE_1);
            long maxHealth = PlayerStateContainer.GetMaxHealth();

            // The bookcase was bought directly; once the presses make it active, it shows in the
            // room and raises max health by 1000.
            Run("click Upgrades");
            Run("click _actionButton");
            Run("click _actionButton");

            Assert.True(UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_BOOKCASE_1));
            Assert.Contains("ROOM1_BOOKCASE_1: [Upgrades/room1_bookcase_1]", Run("show"));
            Assert.Equal(maxHealth + 1000, PlayerStateContainer.GetMaxHealth());
        }

        [Fact]
        public void ApplyingAnotherRoomReplacesTheOldOneAndMovesThePlayerThere()
        {
            // Level 10 exp is added before the purchases; applying ROOM2 switches ROOM1 off and
            // loads scene Room2.
            PlayerStateContainer.AddExp(LevelsContainer.GetLevelByNumber(10).Exp);
            UpgradeUtils.SetUpgradePurchased(UpgradeType.ROOM1_KETTLE_1);
            UpgradeUtils.SetUpgradePurchased(UpgradeType.ROOM2);

            Run("click Upgrades");
            Run("click _actionButton");
            Run("click _actionButton");

            Assert.False(UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1));
            Assert.StartsWith("scene Room2", Run("show"));
        }

        [Fact]
        public void EatingUsesOneFoodAndAddsItsFoodAndInt()
        {
            // Food goes from 5000 to 2000; eating the one Food1 adds 1000 back, to 3000, and gives
            // 5 exp.
            PlayerStateContainer.AddFood(-3000);
            FoodUtils.BuyFood(FoodsContainer.GetFood(FoodType.Food1), 1);

            Run("call UpgradeScene.ShowFoodDialog");
            Run("click _actionButton");

            Assert.Equal(0, FoodUtils.GetFoodCount(FoodType.Food1));
            Assert.Equal(3000, PlayerStateContainer.GetFood());
            Assert.Equal(5, PlayerStateContainer.GetExp());
        }

        [Fact]
        public void HealingIsPaidForAndRestoresHealth()
        {
            // Health goes from 5000 to 2000; healing takes 5 of the 100 cash and restores 1000.
            PlayerStateContainer.AddHealth(-3000);

            Run("call UpgradeScene.ShowHealingDialog");
            Run("click _actionButton");

            Assert.Equal(3000, PlayerStateContainer.GetHealth());
            Assert.Equal(95, PlayerStateContainer.GetCashMoney());
        }

        [Fact]
        public void ANewLevelShowsTheItemsItUnlocks()
        {
            // 100 exp reaches a new level, and Settle runs before the level-up dialog is looked
            // for; every item it lists unlocks at level 1.
            PlayerStateContainer.AddExp(100);
            Settle();

            LevelUpDialog dialog = Object.FindObjectOfType<LevelUpDialog>();
            string[] items = dialog.GetComponentsInChildren<net.branovia.developer.View.NewLevelItem>().Select(item => item.PurchaseItem.TitleKey).ToArray();
            Assert.Contains("upgrade_room1_phone_1_title", items);
            Assert.Contains("food2_title", items);
            Assert.All(dialog.GetComponentsInChildren<net.branovia.developer.View.NewLevelItem>(), item => Assert.Equal(1, item.PurchaseItem.UnlockLevel));
        }

        [Fact]
        public void UpgradesUnlockByDependencyLevelConferenceAndParent()
        {
            // The phone stays locked until the bookcase is bought and 100 exp is gained; neither
            // is enough alone.
            Assert.False(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_PHONE_1));
            UpgradeUtils.SetUpgradePurchased(UpgradeType.ROOM1_BOOKCASE_1);
            Assert.False(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_PHONE_1));
            PlayerStateContainer.AddExp(100);
            Assert.True(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_PHONE_1));

            // With level 9 exp and five purchases the lamp is still locked, until the upgrade its
            // conference or competition requirement names is bought.
            PlayerStateContainer.AddExp(LevelsContainer.GetLevelByNumber(9).Exp);
            foreach (UpgradeType type in new[] { UpgradeType.ROOM1_PHONE_1, UpgradeType.ROOM1_FRIDGE_1, UpgradeType.ROOM1_BOOKS_1, UpgradeType.ROOM1_FLOPPY, UpgradeType.ROOM1_BOOKS_2 })
            {
                UpgradeUtils.SetUpgradePurchased(type);
            }
            Assert.False(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_LAMP_1));
            UpgradeUtils.SetUpgradePurchased(ReqConfCompetitionContainer.Get(UpgradeType.ROOM1_LAMP_1).UpgradeType);
            Assert.True(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_LAMP_1));

            // The monitor unlocks once medal 3 is bought.
            Assert.False(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_PC_2_MONITOR));
            UpgradeUtils.SetUpgradePurchased(UpgradeType.ROOM1_MEDAL_3);
            Assert.True(UpgradeUtils.IsUnlockedForPurchase(UpgradeType.ROOM1_PC_2_MONITOR));
            // Buying PC 2 shows the monitor as bought; the pattern needs "Bought" after the
            // Monitor title with no other _titleText between them, so the label belongs to that
            // item.
            UpgradeUtils.SetUpgradePurchased(UpgradeType.ROOM1_PC_2);
            Run("call CommonScene.ChangeScene Shop");
            Run("click PcUpgrades");
            Assert.Matches(@"_titleText: Monitor\n(?:(?!.*_titleText).*\n)*?.*_usedButtonText: Bought", Run("show"));
            Assert.True(UpgradeUtils.IsUpgradePurchased(UpgradeType.ROOM1_PC_2_MONITOR));
            // Bought but not activatable while PC 2 is inactive; activating PC 2 turns the monitor
            // on with it.
            Assert.False(UpgradeUtils.IsUnlockedForActivating(UpgradeType.ROOM1_PC_2_MONITOR));
            UpgradeUtils.ActivateUpgrade(UpgradeType.ROOM1_PC_2);
            Assert.True(UpgradeUtils.IsUpgradeActive(UpgradeType.ROOM1_PC_2_MONITOR));
        }

        [Fact]
        public void PartsFitThePcTheyAreMadeForAfterThePartTheyNeed()
        {
            // The CPU needs level 2 and Motherboard1 bought before purchase, and PC_1 plus the
            // board active before activation.
            var cpu = PcsContainer.GetPcUpgrade(PcUpgradeType.Cpu1);
            PlayerStateContainer.AddExp(LevelsContainer.GetLevelByNumber(2).Exp);
            Assert.False(PcUpgradeUtils.IsUnlockedForPurchase(cpu));
            PcUpgradeUtils.SetPcUpgradePurchased(PcUpgradeType.Motherboard1);
            Assert.True(PcUpgradeUtils.IsUnlockedForPurchase(cpu));

            Assert.False(PcUpgradeUtils.IsUnlockedForActivating(cpu));
            UpgradeUtils.ActivateUpgrade(UpgradeType.ROOM1_PC_1);
            PcUpgradeUtils.ActivatePcUpgrade(PcsContainer.GetPcUpgrade(PcUpgradeType.Motherboard1));
            Assert.True(PcUpgradeUtils.IsUnlockedForActivating(cpu));

            PcUpgradeUtils.ActivatePcUpgrade(cpu);
            // Two cores add 2 to the base coding speed of 8.
            Assert.Equal(2, PcUpgradeUtils.GetPcConfig().CpuCoreCount);
            Assert.Equal(8 + 2, ProgrammUtils.GetCodingSpeed());

            // A newer board replaces the old one and still counts for the parts that need the old.
            var board = PcsContainer.GetPcUpgrade(PcUpgradeType.Motherboard2);
            UpgradeUtils.ActivateUpgrade(UpgradeType.ROOM1_PC_2);
            PcUpgradeUtils.SetPcUpgradePurchased(PcUpgradeType.Motherboard2);
            PcUpgradeUtils.ActivatePcUpgrade(board);
            Assert.False(PcUpgradeUtils.IsPcUpgradeActive(PcUpgradeType.Motherboard1));
            Assert.True(PcUpgradeUtils.IsUnlockedForActivating(board));
            Assert.True(PcUpgradeUtils.IsUnlockedForActivating(cpu));
        }

        private static void Settle()
        {
            Player.Stage.Settle();
        }

        private static string TextOf(string key)
        {
            return net.branovia.developer.Helpers.TextHelper.GetText(key);
        }
    }
}
