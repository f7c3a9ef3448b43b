/*
 * Holds the room upgrade table in one static dictionary built when the class is first used. It
 * then answers lookups by type, by an array of types and by parent type, and never writes to the
 * table again. PcsContainer calls GetUpgrade and GetChildUpgrades for each PC's room upgrade while
 * its own static fields initialise, so an absent PC upgrade type here makes PcsContainer fail to
 * initialise. ReqConfCompetitionContainer keys its events by types from this table, and each
 * trophy those events award is an entry here too. The sequence methods are deferred: lookups and
 * filtering happen when the caller enumerates.
 */
using System.Collections.Generic;
using System.Linq;
using net.branovia.developer.Model;

namespace Helpers
{
    /// <summary>
    /// Fixed catalogue of the room upgrades, one per UpgradeType but NONE. Items of a room's list
    /// depend on the one before them; monitors, keyboards and the like come with their parent.
    /// Badges, medals and cups are trophies: they are won at conferences and competitions.
    /// </summary>
    public static class UpgradesContainer
    {
        /// <summary>
        /// Each value is built with the same type as its key. The collection initialiser calls Add
        /// per entry, so a repeated key throws ArgumentException while the class initialises, and
        /// every later use then fails with TypeInitializationException. The UpgradeType before the
        /// array is the parent GetChildUpgrades matches. Entries naming a parent other than NONE
        /// give 0 and 0 in the two integers after their last string, plus an empty array. PCs
        /// depend on the previous PC, not on the item listed before them: ROOM1_PC_2 on ROOM1_PC_1,
        /// ROOM2_PC_3 on ROOM1_PC_2, ROOM3_PC_IMAC on ROOM2_PC_3.
        /// </summary>
        private static readonly Dictionary<UpgradeType, Upgrade> _upgrades = new Dictionary<UpgradeType, Upgrade>
        {
            {
                UpgradeType.ROOM1, new Upgrade(UpgradeType.ROOM1, 0, "upgrade_room1_title", "upgrade_room1_description",
                    "upgrade_locked_description", "room1", 0, 0, UpgradeType.NONE, new UpgradeType[0])
            },
            {
                UpgradeType.ROOM1_TABLE_1, new Upgrade(UpgradeType.ROOM1_TABLE_1, 0, "upgrade_room1_table_1_title", "upgrade_room1_table_1_description",
                    "upgrade_locked_description", "room1_table_1", 0, 0, UpgradeType.NONE, new[] { UpgradeType.ROOM1 },
                    new Bonus(BonusType.MaxEnergy, 1000))
            },
            {
                UpgradeType.ROOM1_PC_1, new Upgrade(UpgradeType.ROOM1_PC_1, 0, "upgrade_room1_pc_1_title", "upgrade_room1_pc_1_description",
                    "upgrade_locked_description", "room1_pc_1", 0, 0, UpgradeType.NONE, new[] { UpgradeType.ROOM1_TABLE_1 })
            },
            {
                UpgradeType.ROOM1_BOOKCASE_1, new Upgrade(UpgradeType.ROOM1_BOOKCASE_1, 0, "upgrade_room1_bookcase_1_title", "upgrade_room1_bookcase_1_description",
                    "upgrade_locked_description", "room1_bookcase_1", 7, 3, UpgradeType.NONE, new[] { UpgradeType.ROOM1_TABLE_1 },
                    new Bonus(BonusType.MaxHealth, 1000),
                    new Bonus(BonusType.MaxEnergy, 1000))
            },
            {
                UpgradeType.ROOM1_PHONE_1, new Upgrade(UpgradeType.ROOM1_PHONE_1, 1, "upgrade_room1_phone_1_title", "upgrade_room1_phone_1_description",
                    "upgrade_locked_description", "room1_phone_1", 26, 14, UpgradeType.NONE, new[] { UpgradeType.ROOM1_BOOKCASE_1 },
                    new Bonus(BonusType.MaxEnergy, 1000),
                    new Bonus(BonusType.Popularity, 5))
            },
            {
                UpgradeType.ROOM1_FRIDGE_1, new Upgrade(UpgradeType.ROOM1_FRIDGE_1, 2, "upgrade_room1_fridge_1_title", "upgrade_room1_fridge_1_description",
                    "upgrade_locked_description", "room1_fridge_1", 61, 39, UpgradeType.NONE, new[] { UpgradeType.ROOM1_PHONE_1 },
                    new Bonus(BonusType.MaxFood, 2000))
            },
            {
                UpgradeType.ROOM1_BOOKS_1, new Upgrade(UpgradeType.ROOM1_BOOKS_1, 2, "upgrade_room1_books_1_title", "upgrade_room1_books_1_description",
                    "upgrade_locked_description", "room1_books_1", 33, 17, UpgradeType.NONE, new[] { UpgradeType.ROOM1_FRIDGE_1 },
                    new Bonus(BonusType.CodingSpeed, 1),
                    new Bonus(BonusType.Int, 5))
            },
            {
                UpgradeType.ROOM1_FLOPPY, new Upgrade(UpgradeType.ROOM1_FLOPPY, 3, "upgrade_room1_floppy_title", "upgrade_room1_floppy_description",
                    "upgrade_locked_description", "room1_floppy", 84, 66, UpgradeType.NONE, new[] { UpgradeType.ROOM1_BOOKS_1 },
                    new Bonus(BonusType.CodingSpeed, 2))
            },
            {
                UpgradeType.ROOM1_BADGE_1, new Upgrade(UpgradeType.ROOM1_BADGE_1, 0, "upgrade_room1_badge_1_title", "upgrade_room1_badge_1_description",
                    "upgrade_trophy_locked_description", "room1_badge_1", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 10),
                    new Bonus(BonusType.Int, 10))
            },
            {
                UpgradeType.ROOM1_BOOKS_2, new Upgrade(UpgradeType.ROOM1_BOOKS_2, 4, "upgrade_room1_books_2_title", "upgrade_room1_books_2_description",
                    "upgrade_locked_description", "room1_books_2", 117, 83, UpgradeType.NONE, new[] { UpgradeType.ROOM1_FLOPPY },
                    new Bonus(BonusType.CodingSpeed, 2),
                    new Bonus(BonusType.Int, 10))
            },
            {
                UpgradeType.ROOM1_LAMP_1, new Upgrade(UpgradeType.ROOM1_LAMP_1, 5, "upgrade_room1_lamp_1_title", "upgrade_room1_lamp_1_description",
                    "upgrade_locked_description", "room1_lamp_1", 152, 98, UpgradeType.NONE, new[] { UpgradeType.ROOM1_BOOKS_2 },
                    new Bonus(BonusType.MaxEnergy, 2000))
            },
            {
                UpgradeType.ROOM1_BADGE_2, new Upgrade(UpgradeType.ROOM1_BADGE_2, 0, "upgrade_room1_badge_2_title", "upgrade_room1_badge_2_description",
                    "upgrade_trophy_locked_description", "room1_badge_2", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 15),
                    new Bonus(BonusType.Int, 15))
            },
            {
                UpgradeType.ROOM1_MEDAL_1, new Upgrade(UpgradeType.ROOM1_MEDAL_1, 0, "upgrade_room1_medal_1_title", "upgrade_room1_medal_1_description",
                    "upgrade_trophy_locked_description", "room1_medal_1", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 15),
                    new Bonus(BonusType.MaxHealth, 1000))
            },
            {
                UpgradeType.ROOM1_BOOKS_3, new Upgrade(UpgradeType.ROOM1_BOOKS_3, 6, "upgrade_room1_books_3_title", "upgrade_room1_books_3_description",
                    "upgrade_locked_description", "room1_books_3", 243, 157, UpgradeType.NONE, new[] { UpgradeType.ROOM1_LAMP_1 },
                    new Bonus(BonusType.CodingSpeed, 3),
                    new Bonus(BonusType.Int, 15))
            },
            {
                UpgradeType.ROOM1_CACTUS, new Upgrade(UpgradeType.ROOM1_CACTUS, 7, "upgrade_room1_cactus_title", "upgrade_room1_cactus_description",
                    "upgrade_locked_description", "room1_cactus", 312, 188, UpgradeType.NONE, new[] { UpgradeType.ROOM1_BOOKS_3 },
                    new Bonus(BonusType.MaxHealth, 2000))
            },
            {
                UpgradeType.ROOM1_MEDAL_2, new Upgrade(UpgradeType.ROOM1_MEDAL_2, 0, "upgrade_room1_medal_2_title", "upgrade_room1_medal_2_description",
                    "upgrade_trophy_locked_description", "room1_medal_2", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 20),
                    new Bonus(BonusType.MaxHealth, 1000))
            },
            {
                UpgradeType.ROOM1_BADGE_3, new Upgrade(UpgradeType.ROOM1_BADGE_3, 0, "upgrade_room1_badge_3_title", "upgrade_room1_badge_3_description",
                    "upgrade_trophy_locked_description", "room1_badge_3", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 20),
                    new Bonus(BonusType.Int, 20))
            },
            {
                UpgradeType.ROOM1_BOOKS_4, new Upgrade(UpgradeType.ROOM1_BOOKS_4, 8, "upgrade_room1_books_4_title", "upgrade_room1_books_4_description",
                    "upgrade_locked_description", "room1_books_4", 456, 344, UpgradeType.NONE, new[] { UpgradeType.ROOM1_CACTUS },
                    new Bonus(BonusType.CodingSpeed, 4),
                    new Bonus(BonusType.Int, 20))
            },
            {
                UpgradeType.ROOM1_MEDAL_3, new Upgrade(UpgradeType.ROOM1_MEDAL_3, 0, "upgrade_room1_medal_3_title", "upgrade_room1_medal_3_description",
                    "upgrade_trophy_locked_description", "room1_medal_3", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 30),
                    new Bonus(BonusType.MaxHealth, 2000))
            },
            {
                UpgradeType.ROOM1_KETTLE_1, new Upgrade(UpgradeType.ROOM1_KETTLE_1, 9, "upgrade_room1_kettle_1_title", "upgrade_room1_kettle_1_description",
                    "upgrade_locked_description", "room1_kettle_1", 611, 389, UpgradeType.NONE, new[] { UpgradeType.ROOM1_BOOKS_4 },
                    new Bonus(BonusType.MaxFood, 3000))
            },
            {
                UpgradeType.ROOM1_PC_2, new Upgrade(UpgradeType.ROOM1_PC_2, 6, "upgrade_room1_pc_2_title", "upgrade_room1_pc_2_description",
                    "upgrade_locked_description", "room1_pc_2", 1234, 766, UpgradeType.NONE, new[] { UpgradeType.ROOM1_PC_1 },
                    new Bonus(BonusType.MaxEnergy, 1000))
            },
            {
                UpgradeType.ROOM1_PC_2_MONITOR, new Upgrade(UpgradeType.ROOM1_PC_2_MONITOR, 6, "upgrade_room1_pc_2_monitor_title", "upgrade_room1_pc_2_monitor_description",
                    "upgrade_locked_description", "room1_pc_2_monitor", 0, 0, UpgradeType.ROOM1_PC_2, new UpgradeType[0],
                    new Bonus(BonusType.MaxHealth, 1000))
            },
            {
                UpgradeType.ROOM1_PC_2_KEYBOARD, new Upgrade(UpgradeType.ROOM1_PC_2_KEYBOARD, 6, "upgrade_room1_pc_2_keyboard_title", "upgrade_room1_pc_2_keyboard_description",
                    "upgrade_locked_description", "room1_pc_2_keyboard", 0, 0, UpgradeType.ROOM1_PC_2, new UpgradeType[0],
                    new Bonus(BonusType.MaxEnergy, 1000))
            },
            {
                UpgradeType.ROOM1_CUP_1, new Upgrade(UpgradeType.ROOM1_CUP_1, 0, "upgrade_room1_cup_1_title", "upgrade_room1_cup_1_description",
                    "upgrade_trophy_locked_description", "room1_cup_1", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 50),
                    new Bonus(BonusType.MaxEnergy, 2000))
            },
            {
                UpgradeType.ROOM2, new Upgrade(UpgradeType.ROOM2, 10, "upgrade_room2_title", "upgrade_room2_description",
                    "upgrade_locked_description", "room2", 3120, 1880, UpgradeType.NONE, new[] { UpgradeType.ROOM1_KETTLE_1 },
                    new Bonus(BonusType.MaxHealth, 5000),
                    new Bonus(BonusType.MaxFood, 5000),
                    new Bonus(BonusType.MaxEnergy, 5000))
            },
            {
                UpgradeType.ROOM2_TABLE_2, new Upgrade(UpgradeType.ROOM2_TABLE_2, 10, "upgrade_room2_table_2_title", "upgrade_room2_table_2_description",
                    "upgrade_locked_description", "room2_table_2", 1930, 1070, UpgradeType.NONE, new[] { UpgradeType.ROOM2 },
                    new Bonus(BonusType.MaxEnergy, 5000))
            },
            {
                UpgradeType.ROOM2_LAMP_2, new Upgrade(UpgradeType.ROOM2_LAMP_2, 11, "upgrade_room2_lamp_2_title", "upgrade_room2_lamp_2_description",
                    "upgrade_locked_description", "room2_lamp_2", 2470, 1530, UpgradeType.NONE, new[] { UpgradeType.ROOM2_TABLE_2 },
                    new Bonus(BonusType.MaxEnergy, 4000))
            },
            {
                UpgradeType.ROOM2_BOOKCASE_2, new Upgrade(UpgradeType.ROOM2_BOOKCASE_2, 12, "upgrade_room2_bookcase_2_title", "upgrade_room2_bookcase_2_description",
                    "upgrade_locked_description", "room2_bookcase_2", 3150, 1850, UpgradeType.NONE, new[] { UpgradeType.ROOM2_LAMP_2 },
                    new Bonus(BonusType.MaxHealth, 6000),
                    new Bonus(BonusType.CodingSpeed, 5))
            },
            {
                UpgradeType.ROOM2_PC_3, new Upgrade(UpgradeType.ROOM2_PC_3, 14, "upgrade_room2_pc_3_title", "upgrade_room2_pc_3_description",
                    "upgrade_locked_description", "room2_pc_3", 8210, 6790, UpgradeType.NONE, new[] { UpgradeType.ROOM1_PC_2 },
                    new Bonus(BonusType.MaxEnergy, 3000))
            },
            {
                UpgradeType.ROOM2_PC_3_MONITOR, new Upgrade(UpgradeType.ROOM2_PC_3_MONITOR, 14, "upgrade_room2_pc_3_monitor_title", "upgrade_room2_pc_3_monitor_description",
                    "upgrade_locked_description", "room2_pc_3_monitor", 0, 0, UpgradeType.ROOM2_PC_3, new UpgradeType[0],
                    new Bonus(BonusType.MaxHealth, 2000))
            },
            {
                UpgradeType.ROOM2_PC_3_KEYBOARD, new Upgrade(UpgradeType.ROOM2_PC_3_KEYBOARD, 14, "upgrade_room2_pc_3_keyboard_title", "upgrade_room2_pc_3_keyboard_description",
                    "upgrade_locked_description", "room2_pc_3_keyboard", 0, 0, UpgradeType.ROOM2_PC_3, new UpgradeType[0],
                    new Bonus(BonusType.MaxEnergy, 2000))
            },
            {
                UpgradeType.ROOM2_PHONE_2, new Upgrade(UpgradeType.ROOM2_PHONE_2, 13, "upgrade_room2_phone_2_title", "upgrade_room2_phone_2_description",
                    "upgrade_locked_description", "room2_phone_2", 3890, 2110, UpgradeType.NONE, new[] { UpgradeType.ROOM2_BOOKCASE_2 },
                    new Bonus(BonusType.MaxEnergy, 3000),
                    new Bonus(BonusType.Popularity, 20))
            },
            {
                UpgradeType.ROOM2_MACBOOK, new Upgrade(UpgradeType.ROOM2_MACBOOK, 10, "upgrade_room2_macbook_title", "upgrade_room2_macbook_description",
                    "upgrade_locked_description", "room2_macbook", 0, 0, UpgradeType.ROOM2_TABLE_2, new UpgradeType[0],
                    new Bonus(BonusType.CodingSpeed, 5))
            },
            {
                UpgradeType.ROOM2_TABLET_1, new Upgrade(UpgradeType.ROOM2_TABLET_1, 14, "upgrade_room2_tablet_1_title", "upgrade_room2_tablet_1_description",
                    "upgrade_locked_description", "room2_tablet_1", 5120, 2880, UpgradeType.NONE, new[] { UpgradeType.ROOM2_PHONE_2 },
                    new Bonus(BonusType.CodingSpeed, 6),
                    new Bonus(BonusType.Popularity, 20))
            },
            {
                UpgradeType.ROOM2_FRIDGE_2, new Upgrade(UpgradeType.ROOM2_FRIDGE_2, 15, "upgrade_room2_fridge_2_title", "upgrade_room2_fridge_2_description",
                    "upgrade_locked_description", "room2_fridge_2", 6340, 3660, UpgradeType.NONE, new[] { UpgradeType.ROOM2_TABLET_1 },
                    new Bonus(BonusType.MaxFood, 10000))
            },
            {
                UpgradeType.ROOM2_BADGE_4, new Upgrade(UpgradeType.ROOM2_BADGE_4, 0, "upgrade_room2_badge_4_title", "upgrade_room2_badge_4_description",
                    "upgrade_trophy_locked_description", "room2_badge_4", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 50),
                    new Bonus(BonusType.Int, 30))
            },
            {
                UpgradeType.ROOM2_MEDAL_4, new Upgrade(UpgradeType.ROOM2_MEDAL_4, 0, "upgrade_room2_medal_4_title", "upgrade_room2_medal_4_description",
                    "upgrade_trophy_locked_description", "room2_medal_4", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 60),
                    new Bonus(BonusType.MaxHealth, 3000))
            },
            {
                UpgradeType.ROOM2_CUP_2, new Upgrade(UpgradeType.ROOM2_CUP_2, 0, "upgrade_room2_cup_2_title", "upgrade_room2_cup_2_description",
                    "upgrade_trophy_locked_description", "room2_cup_2", 0, 0, UpgradeType.NONE, new UpgradeType[0],
                    new Bonus(BonusType.Popularity, 100),
                    new Bonus(BonusType.MaxEnergy, 5000))
            },
            {
                UpgradeType.ROOM2_KETTLE_2, new Upgrade(UpgradeType.ROOM2_KETTLE_2, 16, "upgrade_room2_kettle_2_title", "upgrade_room2_kettle_2_description",
                    "upgrade_locked_description", "room2_kettle_2", 7850, 4150, UpgradeType.NONE, new[] { UpgradeType.ROOM2_FRIDGE_2 },
                    new Bonus(BonusType.MaxFood, 8000))
            },
            {
                UpgradeType.ROOM3, new Upgrade(UpgradeType.ROOM3, 20, "upgrade_room3_title", "upgrade_room3_description",
                    "upgrade_locked_description", "room3", 31250, 18750, UpgradeType.NONE, new[] { UpgradeType.ROOM2_KETTLE_2 },
                    new Bonus(BonusType.MaxHealth, 20000),
                    new Bonus(BonusType.MaxFood, 20000),
                    new Bonus(BonusType.MaxEnergy, 20000))
            },
            {
                UpgradeType.ROOM3_TABLE_3, new Upgrade(UpgradeType.ROOM3_TABLE_3, 20, "upgrade_room3_table_3_title", "upgrade_room3_table_3_description",
                    "upgrade_locked_description", "room3_table_3", 19480, 10520, UpgradeType.NONE, new[] { UpgradeType.ROOM3 },
                    new Bonus(BonusType.MaxEnergy, 15000))
            },
            {
                UpgradeType.ROOM3_PC_IMAC, new Upgrade(UpgradeType.ROOM3_PC_IMAC, 22, "upgrade_room3_pc_imac_title", "upgrade_room3_pc_imac_description",
                    "upgrade_locked_description", "room3_pc_imac", 41870, 33130, UpgradeType.NONE, new[] { UpgradeType.ROOM2_PC_3 },
                    new Bonus(BonusType.MaxEnergy, 8000))
            },
            {
                UpgradeType.ROOM3_PC_IMAC_KEYBOARD, new Upgrade(UpgradeType.ROOM3_PC_IMAC_KEYBOARD, 22, "upgrade_room3_pc_imac_keyboard_title", "upgrade_room3_pc_imac_keyboard_description",
                    "upgrade_locked_description", "room3_pc_imac_keyboard", 0, 0, UpgradeType.ROOM3_PC_IMAC, new UpgradeType[0],
                    new Bonus(BonusType.MaxEnergy, 3000))
            },
            {
                UpgradeType.ROOM3_PC_IMAC_MOUSE, new Upgrade(UpgradeType.ROOM3_PC_IMAC_MOUSE, 22, "upgrade_room3_pc_imac_mouse_title", "upgrade_room3_pc_imac_mouse_description",
                    "upgrade_locked_description", "room3_pc_imac_mouse", 0, 0, UpgradeType.ROOM3_PC_IMAC, new UpgradeType[0],
                    new Bonus(BonusType.MaxHealth, 3000))
            },
            {
                UpgradeType.ROOM3_IPHONE, new Upgrade(UpgradeType.ROOM3_IPHONE, 21, "upgrade_room3_iphone_title", "upgrade_room3_iphone_description",
                    "upgrade_locked_description", "room3_iphone", 24630, 15370, UpgradeType.NONE, new[] { UpgradeType.ROOM3_TABLE_3 },
                    new Bonus(BonusType.MaxEnergy, 5000),
                    new Bonus(BonusType.Popularity, 50))
            },
            {
                UpgradeType.ROOM3_LAMP_3, new Upgrade(UpgradeType.ROOM3_LAMP_3, 22, "upgrade_room3_lamp_3_title", "upgrade_room3_lamp_3_description",
                    "upgrade_locked_description", "room3_lamp_3", 30720, 19280, UpgradeType.NONE, new[] { UpgradeType.ROOM3_IPHONE },
                    new Bonus(BonusType.MaxEnergy, 10000))
            },
            {
                UpgradeType.ROOM3_TABLET_2, new Upgrade(UpgradeType.ROOM3_TABLET_2, 23, "upgrade_room3_tablet_2_title", "upgrade_room3_tablet_2_description",
                    "upgrade_locked_description", "room3_tablet_2", 38910, 21090, UpgradeType.NONE, new[] { UpgradeType.ROOM3_LAMP_3 },
                    new Bonus(BonusType.CodingSpeed, 10),
                    new Bonus(BonusType.Popularity, 30))
            },
            {
                UpgradeType.ROOM3_BOOKCASE_3, new Upgrade(UpgradeType.ROOM3_BOOKCASE_3, 25, "upgrade_room3_bookcase_3_title", "upgrade_room3_bookcase_3_description",
                    "upgrade_locked_description", "room3_bookcase_3", 50460, 29540, UpgradeType.NONE, new[] { UpgradeType.ROOM3_TABLET_2 },
                    new Bonus(BonusType.MaxHealth, 20000),
                    new Bonus(BonusType.CodingSpeed, 10))
            },
            {
                UpgradeType.ROOM3_FRIDGE_3, new Upgrade(UpgradeType.ROOM3_FRIDGE_3, 27, "upgrade_room3_fridge_3_title", "upgrade_room3_fridge_3_description",
                    "upgrade_locked_description", "room3_fridge_3", 61350, 38650, UpgradeType.NONE, new[] { UpgradeType.ROOM3_BOOKCASE_3 },
                    new Bonus(BonusType.MaxFood, 40000))
            },
            {
                UpgradeType.ROOM3_MACBOOK_2, new Upgrade(UpgradeType.ROOM3_MACBOOK_2, 20, "upgrade_room3_macbook_2_title", "upgrade_room3_macbook_2_description",
                    "upgrade_locked_description", "room3_macbook_2", 0, 0, UpgradeType.ROOM3_TABLE_3, new UpgradeType[0],
                    new Bonus(BonusType.CodingSpeed, 10))
            },
            {
                UpgradeType.ROOM3_PHONE_4, new Upgrade(UpgradeType.ROOM3_PHONE_4, 30, "upgrade_room3_phone_4_title", "upgrade_room3_phone_4_description",
                    "upgrade_locked_description", "room3_phone_4", 78230, 41770, UpgradeType.NONE, new[] { UpgradeType.ROOM3_FRIDGE_3 },
                    new Bonus(BonusType.MaxEnergy, 10000),
                    new Bonus(BonusType.Popularity, 50))
            },
            {
                UpgradeType.ROOM3_SAFE, new Upgrade(UpgradeType.ROOM3_SAFE, 33, "upgrade_room3_safe_title", "upgrade_room3_safe_description",
                    "upgrade_locked_description", "room3_safe", 96540, 53460, UpgradeType.NONE, new[] { UpgradeType.ROOM3_PHONE_4 },
                    new Bonus(BonusType.MaxHealth, 30000))
            },
            {
                UpgradeType.ROOM3_KETTLE, new Upgrade(UpgradeType.ROOM3_KETTLE, 27, "upgrade_room3_kettle_title", "upgrade_room3_kettle_description",
                    "upgrade_locked_description", "room3_kettle", 0, 0, UpgradeType.ROOM3_FRIDGE_3, new UpgradeType[0],
                    new Bonus(BonusType.MaxFood, 10000))
            },
            {
                UpgradeType.ROOM3_MONITOR, new Upgrade(UpgradeType.ROOM3_MONITOR, 22, "upgrade_room3_monitor_title", "upgrade_room3_monitor_description",
                    "upgrade_locked_description", "room3_monitor", 0, 0, UpgradeType.ROOM3_PC_IMAC, new UpgradeType[0],
                    new Bonus(BonusType.MaxHealth, 5000))
            },
            {
                UpgradeType.ROOM3_IPAD, new Upgrade(UpgradeType.ROOM3_IPAD, 36, "upgrade_room3_ipad_title", "upgrade_room3_ipad_description",
                    "upgrade_locked_description", "room3_ipad", 123780, 76220, UpgradeType.NONE, new[] { UpgradeType.ROOM3_SAFE },
                    new Bonus(BonusType.CodingSpeed, 15),
                    new Bonus(BonusType.Popularity, 50))
            },
            {
                UpgradeType.ROOM3_LAMP_4, new Upgrade(UpgradeType.ROOM3_LAMP_4, 40, "upgrade_room3_lamp_4_title", "upgrade_room3_lamp_4_description",
                    "upgrade_locked_description", "room3_lamp_4", 151290, 98710, UpgradeType.NONE, new[] { UpgradeType.ROOM3_IPAD },
                    new Bonus(BonusType.MaxEnergy, 30000))
            }
        };

        /// <summary>
        /// Central lookup for single upgrades: GetUpgrades(types) calls it once per element, and
        /// PcsContainer calls it once per PC while initialising. Every type listed in the table is
        /// accepted. NONE has no entry, so it is rejected, as is any value cast from an integer
        /// that is not a key.
        /// </summary>
        public static Upgrade GetUpgrade(UpgradeType type)
        {
            // Checking first turns a miss into the descriptive SystemException below instead of
            // the KeyNotFoundException the indexer would raise. It costs a second hash lookup, and
            // the read after it cannot miss because no code writes to _upgrades after
            // initialisation.
            if (!_upgrades.ContainsKey(type))
            {
                // The message quotes the enum value's name; for example,
                // GetUpgrade(UpgradeType.NONE) throws with Missing upgrade for type : "NONE". A
                // value cast from an integer with no enum name prints as that integer. A miss is
                // never reported by returning null.
                throw new System.SystemException("Missing upgrade for type : \"" + type + "\"");
            }
            // Two calls with the same type return the same stored object. Upgrade must be a
            // reference type for PcsContainer's covariant Concat to compile, so Distinct there
            // treats repeats as equal.
            return _upgrades[type];
        }

        /// <summary>
        /// Hands out every entry, trophies and children included, so callers that want one kind
        /// must filter. Trophy entries are the ones with the trophy locked description key, 0 and 0
        /// in their integers, NONE as parent and an empty dependency array.
        /// </summary>
        public static IEnumerable<Upgrade> GetUpgrades()
        {
            // This is the dictionary's live value collection, not a snapshot. It enumerates in
            // Dictionary's order, which is not promised to follow the listing above.
            return _upgrades.Values;
        }

        /// <summary>
        /// Keeps the order of the given types.
        /// </summary>
        public static IEnumerable<Upgrade> GetUpgrades(UpgradeType[] types)
        {
            // Select is deferred. A null array throws ArgumentNullException at once, but each
            // lookup, and so each missing-type exception, happens only when enumeration reaches
            // that element, and again on every enumeration. For example, { ROOM1, NONE } yields
            // the ROOM1 entry and then throws on NONE. An empty array, such as the dependency list
            // of ROOM1 or of any trophy, gives an empty sequence. A repeated type yields the same
            // entry twice.
            return types.Select(GetUpgrade);
        }

        /// <summary>
        /// The upgrades that come with the given one.
        /// </summary>
        public static IEnumerable<Upgrade> GetChildUpgrades(UpgradeType type)
        {
            // Scans all entries on each enumeration instead of keeping a parent index. With the
            // table above, ROOM1_PC_2 gives its monitor and keyboard, ROOM3_PC_IMAC gives its
            // keyboard, mouse and ROOM3_MONITOR, and ROOM2_TABLE_2 gives ROOM2_MACBOOK. ROOM1_PC_1
            // and any other type without children give nothing. Passing NONE returns every entry
            // without a parent, rooms and trophies among them. The order is the dictionary's, and
            // PcsContainer's purchase list takes its child order from here.
            return _upgrades.Values.Where(upgrade => upgrade.ParentUpgradeType == type);
        }
    }
}
