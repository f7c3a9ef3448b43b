/*
 * Help steps in one numbered sequence, with values running from 0 to 49 without gaps. The word
 * after each step number names the screen the step belongs to, such as ROOM, SHOP, BANK, TAX,
 * OFFICE or CC.
 */
namespace net.branovia.developer.Model
{
	public enum HelpType
	{
		/// <summary>
		/// NONE at 0 comes before the first step, HELP_01 at 1.
		/// </summary>
		NONE = ( 0 ),
		
		HELP_01_ROOM_GREETINGS = ( 1 ),
		HELP_02_ROOM_BASE_ITEMS = ( 2 ),
		HELP_03_ROOM_PRESS_UPGRDES = ( 3 ),
		HELP_04_ROOM_APPLY_TABLE = ( 4 ),
		HELP_05_ROOM_PRESS_PC_UPGRADES = ( 5 ),
		HELP_06_ROOM_APPLY_PC = ( 6 ),
		HELP_07_ROOM_PRESS_PC = ( 7 ),
		HELP_08_ROOM_CHOOSE_PROGRAMM_TYPE = ( 8 ),
		HELP_09_ROOM_APP_PROGRESS = ( 9 ),
		/// <summary>
		/// The numbering in the names skips 10 here, so from this entry on each value is one less
		/// than the number in its name; HELP_11 is 10 and HELP_50 is 49.
		/// </summary>
		HELP_11_ROOM_APP_COMPLETE = ( 10 ),
		HELP_12_ROOM_PRESS_SELL_APP = ( 11 ),
		HELP_13_ROOM_SIMPLE_SELL_APP = ( 12 ),
		HELP_14_ROOM_AUCTIONS_SELL_APP = ( 13 ),
		HELP_15_ROOM_PRESS_SELL_AUCTION = ( 14 ),
		HELP_16_ROOM_PRESS_START_AUCTION = ( 15 ),
		HELP_17_ROOM_PRESS_AUCTION_COMPLETE = ( 16 ),
		HELP_18_ROOM_WRITE_GAME = ( 17 ),
		HELP_19_ROOM_PRESS_PUBLISH_GAME = ( 18 ),
		HELP_20_ROOM_GAME_PUBLISHED = ( 19 ),
		HELP_21_ROOM_FOOD_ENERGY_DESCRIPTION = ( 20 ),
		HELP_22_ROOM_PRESS_LOCATIONS = ( 21 ),
		HELP_23_ROOM_PRESS_SHOP = ( 22 ),
		/// <summary>
		/// Shop steps take values 23 to 30, and the names switch back to ROOM at 31.
		/// </summary>
		HELP_24_SHOP_GREETINGS = ( 23 ),
		HELP_25_SHOP_PRESS_PRODUCTS = ( 24 ),
		HELP_26_SHOP_BUY_FOOD = ( 25 ),
		HELP_27_SHOP_PRESS_UPGRADES = ( 26 ),
		HELP_28_SHOP_BOOKCASE_PURCHASED = ( 27 ),
		HELP_29_SHOP_PRESS_PC_UPGRADES = ( 28 ),
		HELP_30_SHOP_PRESS_LOCATIONS = ( 29 ),
		HELP_31_SHOP_PRESS_ROOM = ( 30 ),
		HELP_32_ROOM_PRESS_ADDITIONAL_BUTTON_FOOD = ( 31 ),
		HELP_33_ROOM_PRESS_FOOD = ( 32 ),
		HELP_34_ROOM_EAT = ( 33 ),
		HELP_35_ROOM_PRESS_ADDITIONAL_BUTTON_RECREATION = ( 34 ),
		HELP_36_PRESS_RECREATION = ( 35 ),
		HELP_37_ROOM_USE_RECREATIONS = ( 36 ),
		/// <summary>
		/// Value 37 closes the room-based steps, and the later steps cover BANK, TAX, OFFICE and CC
		/// up to the final entry at 49.
		/// </summary>
		HELP_38_ROOM_BASE_HELP_COMPLETE = ( 37 ),
		HELP_39_BANK_PRESS_ACCOUNT_GREETINGS = ( 38 ),
		HELP_40_BANK_ACCOUNT_OPEN = ( 39 ),
		HELP_41_TAX_PRESS_GREETINGS = ( 40 ),
		HELP_42_TAX_OPENED = ( 41 ),
		HELP_43_OFFICE_GREETINGS = ( 42 ),
		HELP_44_OFFICE_COMPLETED = ( 43 ),
		HELP_45_CC_GREETINGS = ( 44 ),
		HELP_46_CC_DESCRIPTION = ( 45 ),
		HELP_47_CC_CONF_DESCRIPTION = ( 46 ),
		HELP_48_CC_REQ_DESCRITION = ( 47 ),
		HELP_49_CC_COMPLETE = ( 48 ),
		HELP_50_ROOM_WHOLE_HELP_COMPLETE = ( 49 )
	}
}
