/*
 * Provides a static catalogue of Help entries and looks one up by its HelpType. Each entry pairs a
 * HelpType with a HelpViewType, a string key formed as help_ plus the type's number, optional
 * placement and flag arguments, and a trailing HelpType that either names another entry or is
 * NONE. The static field initializer builds the list once, when HelpContainer is first used. After
 * that, Get only reads it with a linear search. Nothing else modifies the list, so the entries
 * below are everything Get can return.
 */
using System.Collections.Generic;
using System.Linq;
using net.branovia.developer.Model;
using UnityEngine;
using net.branovia.developer.Utils;

namespace net.branovia.developer.Helpers
{
    /// <summary>
    /// Entries are grouped by view in list order: Room for 01 to 23, Shop for 24 to 29, Room again
    /// for 32 to 38, Bank for 39 and 40, Tax for 41 and 42, Office for 43 and 44, Conference for 45
    /// to 49, and Room for the closing 50. The numbers 10, 30 and 31 do not appear among the
    /// entries.
    /// </summary>
    public static class HelpContainer
    {
        /// <summary>
        /// Returns the entry whose Type equals the requested value. First is used rather than
        /// FirstOrDefault, so asking for a type with no entry throws InvalidOperationException
        /// instead of returning null. HelpType.NONE is one such type: many entries use it as their
        /// trailing value, but no entry has it as its own Type. A caller following an entry's
        /// trailing HelpType must therefore test for NONE before passing it here.
        /// </summary>
        public static Help Get(HelpType type)
        {
            // Each call rescans from the start, comparing with Equals. Every type appears once in
            // the list, so the first match is the only match and list order does not change the
            // result. A duplicate Type added later in the list would be shadowed by the earlier
            // entry. A lookup near the end, such as HELP_50, walks the whole list first.
            return _helps.First(help => help.Type.Equals(type));
        }

        /// <summary>
        /// Five constructor shapes appear. The first is type, view, key and trailing HelpType. The
        /// second adds a Vector2 after the key. The third inserts a bool and float instead, used
        /// only by HELP_09. The fourth takes a Vector2 then a float, used by 04, 06, 26, 34 and 37,
        /// all at x -0.5, y half height minus 3.5, with -3. The fifth takes a Vector2, bool and
        /// float. Y values built from ViewUtils.GetScreenHalfHeight() are captured once here and
        /// never recomputed. Linked chains are 01 then 02 then 03, 13 then 14 then 15, 20 then 21
        /// then 22 then 23, 32 then 33, and 35 then 36; every other entry ends in NONE.
        /// </summary>
        private static List<Help> _helps = new List<Help>
        {
            new Help(
                HelpType.HELP_01_ROOM_GREETINGS,
                HelpViewType.Room,
                "help_1",
                HelpType.HELP_02_ROOM_BASE_ITEMS),

            new Help(
                HelpType.HELP_02_ROOM_BASE_ITEMS,
                HelpViewType.Room,
                "help_2",
                HelpType.HELP_03_ROOM_PRESS_UPGRDES),

            new Help(
                HelpType.HELP_03_ROOM_PRESS_UPGRDES,
                HelpViewType.Room,
                "help_3",
                new Vector2(1.8f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -1.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_04_ROOM_APPLY_TABLE,
                HelpViewType.Room,
                "help_4",
                new Vector2(-0.5f, ViewUtils.GetScreenHalfHeight() - 3.5f),
                -3f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_05_ROOM_PRESS_PC_UPGRADES,
                HelpViewType.Room,
                "help_5",
                new Vector2(2.9f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -0.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_06_ROOM_APPLY_PC,
                HelpViewType.Room,
                "help_6",
                new Vector2(-0.5f, ViewUtils.GetScreenHalfHeight() - 3.5f),
                -3f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_07_ROOM_PRESS_PC,
                HelpViewType.Room,
                "help_7",
                new Vector2(0f, -3f),
                HelpType.NONE),

            new Help(
                HelpType.HELP_08_ROOM_CHOOSE_PROGRAMM_TYPE,
                HelpViewType.Room,
                "help_8",
                new Vector2(2f, -2f),
                true,
                0f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_09_ROOM_APP_PROGRESS,
                HelpViewType.Room,
                "help_9",
                true,
                0f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_11_ROOM_APP_COMPLETE,
                HelpViewType.Room,
                "help_11",
                HelpType.NONE),

            new Help(
                HelpType.HELP_12_ROOM_PRESS_SELL_APP,
                HelpViewType.Room,
                "help_12",
                new Vector2(-3f, -1f),
                HelpType.NONE),

            new Help(
                HelpType.HELP_13_ROOM_SIMPLE_SELL_APP,
                HelpViewType.Room,
                "help_13",
                HelpType.HELP_14_ROOM_AUCTIONS_SELL_APP),

            new Help(
                HelpType.HELP_14_ROOM_AUCTIONS_SELL_APP,
                HelpViewType.Room,
                "help_14",
                HelpType.HELP_15_ROOM_PRESS_SELL_AUCTION),

            new Help(
                HelpType.HELP_15_ROOM_PRESS_SELL_AUCTION,
                HelpViewType.Room,
                "help_15",
                new Vector2(2f, -2f),
                HelpType.NONE),

            new Help(
                HelpType.HELP_16_ROOM_PRESS_START_AUCTION,
                HelpViewType.Room,
                "help_16",
                new Vector2(0.5f, -1.5f),
                HelpType.NONE),

            new Help(
                HelpType.HELP_17_ROOM_PRESS_AUCTION_COMPLETE,
                HelpViewType.Room,
                "help_17",
                new Vector2(0.5f, -1.5f),
                HelpType.NONE),

            new Help(
                HelpType.HELP_18_ROOM_WRITE_GAME,
                HelpViewType.Room,
                "help_18",
                HelpType.NONE),

            new Help(
                HelpType.HELP_19_ROOM_PRESS_PUBLISH_GAME,
                HelpViewType.Room,
                "help_19",
                new Vector2(-3f, -1f),
                HelpType.NONE),

            new Help(
                HelpType.HELP_20_ROOM_GAME_PUBLISHED,
                HelpViewType.Room,
                "help_20",
                HelpType.HELP_21_ROOM_FOOD_ENERGY_DESCRIPTION),

            new Help(
                HelpType.HELP_21_ROOM_FOOD_ENERGY_DESCRIPTION,
                HelpViewType.Room,
                "help_21",
                HelpType.HELP_22_ROOM_PRESS_LOCATIONS),

            new Help(
                HelpType.HELP_22_ROOM_PRESS_LOCATIONS,
                HelpViewType.Room,
                "help_22",
                new Vector2(6.2f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                0,
                HelpType.HELP_23_ROOM_PRESS_SHOP),

            new Help(
                HelpType.HELP_23_ROOM_PRESS_SHOP,
                HelpViewType.Room,
                "help_23",
                new Vector2(6.2f, ViewUtils.GetScreenHalfHeight() - 2f),
                true,
                0f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_24_SHOP_GREETINGS,
                HelpViewType.Shop,
                "help_24",
                HelpType.NONE),

            new Help(
                HelpType.HELP_25_SHOP_PRESS_PRODUCTS,
                HelpViewType.Shop,
                "help_25",
                new Vector2(4f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                0f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_26_SHOP_BUY_FOOD,
                HelpViewType.Shop,
                "help_26",
                new Vector2(-0.5f, ViewUtils.GetScreenHalfHeight() - 3.5f),
                -3,
                HelpType.NONE),

            new Help(
                HelpType.HELP_27_SHOP_PRESS_UPGRADES,
                HelpViewType.Shop,
                "help_27",
                new Vector2(1.8f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -1.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_28_SHOP_BOOKCASE_PURCHASED,
                HelpViewType.Shop,
                "help_28",
                HelpType.NONE),

            new Help(
                HelpType.HELP_29_SHOP_PRESS_PC_UPGRADES,
                HelpViewType.Shop,
                "help_29",
                new Vector2(2.9f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -1f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_32_ROOM_PRESS_ADDITIONAL_BUTTON_FOOD,
                HelpViewType.Room,
                "help_32",
                new Vector2(4f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -0.5f,
                HelpType.HELP_33_ROOM_PRESS_FOOD),

            new Help(
                HelpType.HELP_33_ROOM_PRESS_FOOD,
                HelpViewType.Room,
                "help_33",
                new Vector2(4f, ViewUtils.GetScreenHalfHeight() - 2.1f),
                true,
                -0.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_34_ROOM_EAT,
                HelpViewType.Room,
                "help_34",
                new Vector2(-0.5f, ViewUtils.GetScreenHalfHeight() - 3.5f),
                -3f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_35_ROOM_PRESS_ADDITIONAL_BUTTON_RECREATION,
                HelpViewType.Room,
                "help_35",
                new Vector2(4f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -1.5f,
                HelpType.HELP_36_PRESS_RECREATION),

            new Help(
                HelpType.HELP_36_PRESS_RECREATION,
                HelpViewType.Room,
                "help_36",
                new Vector2(5.1f, ViewUtils.GetScreenHalfHeight() - 2.2f),
                true,
                -1.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_37_ROOM_USE_RECREATIONS,
                HelpViewType.Room,
                "help_37",
                new Vector2(-0.5f, ViewUtils.GetScreenHalfHeight() - 3.5f),
                -3f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_38_ROOM_BASE_HELP_COMPLETE,
                HelpViewType.Room,
                "help_38",
                HelpType.NONE),

            new Help(
                HelpType.HELP_39_BANK_PRESS_ACCOUNT_GREETINGS,
                HelpViewType.Bank,
                "help_39",
                new Vector2(2.9f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -1.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_40_BANK_ACCOUNT_OPEN,
                HelpViewType.Bank,
                "help_40",
                HelpType.NONE),

            new Help(
                HelpType.HELP_41_TAX_PRESS_GREETINGS,
                HelpViewType.Tax,
                "help_41",
                new Vector2(1.8f, ViewUtils.GetScreenHalfHeight() - 0.9f),
                true,
                -1.5f,
                HelpType.NONE),

            new Help(
                HelpType.HELP_42_TAX_OPENED,
                HelpViewType.Tax,
                "help_42",
                HelpType.NONE),

            new Help(
                HelpType.HELP_43_OFFICE_GREETINGS,
                HelpViewType.Office,
                "help_43",
                HelpType.NONE),

            new Help(
                HelpType.HELP_44_OFFICE_COMPLETED,
                HelpViewType.Office,
                "help_44",
                HelpType.NONE),

            new Help(
                HelpType.HELP_45_CC_GREETINGS,
                HelpViewType.Conference,
                "help_45",
                HelpType.NONE),

            new Help(
                HelpType.HELP_46_CC_DESCRIPTION,
                HelpViewType.Conference,
                "help_46",
                HelpType.NONE),

            new Help(
                HelpType.HELP_47_CC_CONF_DESCRIPTION,
                HelpViewType.Conference,
                "help_47",
                HelpType.NONE),

            new Help(
                HelpType.HELP_48_CC_REQ_DESCRITION,
                HelpViewType.Conference,
                "help_48",
                HelpType.NONE),

            new Help(
                HelpType.HELP_49_CC_COMPLETE,
                HelpViewType.Conference,
                "help_49",
                HelpType.NONE),

            new Help(
                HelpType.HELP_50_ROOM_WHOLE_HELP_COMPLETE,
                HelpViewType.Room,
                "help_50",
                HelpType.NONE)
        };
    }
}
