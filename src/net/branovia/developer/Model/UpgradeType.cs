/*
 * Room upgrades grouped by room, with values running without gaps up to 56. Each room entry (ROOM1
 * at 1, ROOM2 at 25, ROOM3 at 40) is followed by the items for that room.
 */
namespace net.branovia.developer.Model
{
	public enum UpgradeType
	{
		NONE = ( 0 ),
		/// <summary>
		/// Room 1 items take values 2 to 24, 23 entries in all.
		/// </summary>
		ROOM1 = ( 1 ),
		ROOM1_TABLE_1 = ( 2 ),
		ROOM1_PC_1 = ( 3 ),
		ROOM1_BOOKCASE_1 = ( 4 ),
		ROOM1_PHONE_1 = ( 5 ),
		ROOM1_FRIDGE_1 = ( 6 ),
		ROOM1_BOOKS_1 = ( 7 ),
		ROOM1_FLOPPY = ( 8 ),
		ROOM1_BADGE_1 = ( 9 ),
		ROOM1_BOOKS_2 = ( 10 ),
		ROOM1_LAMP_1 = ( 11 ),
		ROOM1_BADGE_2 = ( 12 ),
		ROOM1_MEDAL_1 = ( 13 ),
		ROOM1_BOOKS_3 = ( 14 ),
		ROOM1_CACTUS = ( 15 ),
		ROOM1_MEDAL_2 = ( 16 ),
		ROOM1_BADGE_3 = ( 17 ),
		ROOM1_BOOKS_4 = ( 18 ),
		ROOM1_MEDAL_3 = ( 19 ),
		ROOM1_KETTLE_1 = ( 20 ),
		ROOM1_PC_2 = ( 21 ),
		ROOM1_PC_2_MONITOR = ( 22 ),
		ROOM1_PC_2_KEYBOARD = ( 23 ),
		ROOM1_CUP_1 = ( 24 ),
		
		/// <summary>
		/// Room 2 items take values 26 to 39, 14 entries in all.
		/// </summary>
		ROOM2 = ( 25 ),
		ROOM2_TABLE_2 = ( 26 ),
		ROOM2_LAMP_2 = ( 27 ),
		ROOM2_BOOKCASE_2 = ( 28 ),
		ROOM2_PC_3 = ( 29 ),
		ROOM2_PC_3_MONITOR = ( 30 ),
		ROOM2_PC_3_KEYBOARD = ( 31 ),
		ROOM2_PHONE_2 = ( 32 ),
		ROOM2_MACBOOK = ( 33 ),
		ROOM2_TABLET_1 = ( 34 ),
		ROOM2_FRIDGE_2 = ( 35 ),
		ROOM2_BADGE_4 = ( 36 ),
		ROOM2_MEDAL_4 = ( 37 ),
		ROOM2_CUP_2 = ( 38 ),
		ROOM2_KETTLE_2 = ( 39 ),
		
		/// <summary>
		/// Room 3 items take values 41 to 56, 16 entries, and form the last group.
		/// </summary>
		ROOM3 = ( 40 ),
		ROOM3_TABLE_3 = ( 41 ),
		ROOM3_PC_IMAC = ( 42 ),
		ROOM3_PC_IMAC_KEYBOARD = ( 43 ),
		ROOM3_PC_IMAC_MOUSE = ( 44 ),
		ROOM3_IPHONE = ( 45 ),
		ROOM3_LAMP_3 = ( 46 ),
		ROOM3_TABLET_2 = ( 47 ),
		ROOM3_BOOKCASE_3 = ( 48 ),
		ROOM3_FRIDGE_3 = ( 49 ),
		ROOM3_MACBOOK_2 = ( 50 ),
		ROOM3_PHONE_4 = ( 51 ),
		ROOM3_SAFE = ( 52 ),
		ROOM3_KETTLE = ( 53 ),
		ROOM3_MONITOR = ( 54 ),
		ROOM3_IPAD = ( 55 ),
		ROOM3_LAMP_4 = ( 56 )
	}
}
