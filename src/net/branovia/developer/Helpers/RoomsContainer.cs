/*
 * Maps each of three room scenes to a Room built with an ordered list of upgrade types, and
 * returns a room by its scene type.
 */
using System.Collections.Generic;
using net.branovia.developer.Model;

namespace net.branovia.developer.Helpers {
    public static class RoomsContainer {
        /// <summary>
        /// Array order is kept as written; the lists for Room1 and Room2 each end with the upgrade
        /// type named after the next room, while Room3's list has no such entry.
        /// </summary>
        private static IDictionary<SceneType, Room> _rooms = new Dictionary<SceneType, Room>() {
            {
                SceneType.Room1, new Room(SceneType.Room1, new UpgradeType[] {
                    UpgradeType.ROOM1_TABLE_1,
					UpgradeType.ROOM1_BOOKCASE_1,
					UpgradeType.ROOM1_PHONE_1,
					UpgradeType.ROOM1_FRIDGE_1,
					UpgradeType.ROOM1_BOOKS_1,
					UpgradeType.ROOM1_FLOPPY,
					UpgradeType.ROOM1_BOOKS_2,
					UpgradeType.ROOM1_LAMP_1,
					UpgradeType.ROOM1_BOOKS_3,
					UpgradeType.ROOM1_CACTUS,
					UpgradeType.ROOM1_BOOKS_4,
					UpgradeType.ROOM1_KETTLE_1,
					UpgradeType.ROOM2
                })
            }, {
                SceneType.Room2, new Room(SceneType.Room2, new UpgradeType[] { 
                    UpgradeType.ROOM2_TABLE_2,
					UpgradeType.ROOM2_LAMP_2,
					UpgradeType.ROOM2_BOOKCASE_2,
					UpgradeType.ROOM2_PHONE_2,
					UpgradeType.ROOM2_TABLET_1,
					UpgradeType.ROOM2_FRIDGE_2,
					UpgradeType.ROOM2_KETTLE_2,
					UpgradeType.ROOM3
                })
            }, {
                SceneType.Room3, new Room(SceneType.Room3, new UpgradeType[] { 
                    UpgradeType.ROOM3_TABLE_3,
					UpgradeType.ROOM3_IPHONE,
					UpgradeType.ROOM3_LAMP_3,
					UpgradeType.ROOM3_TABLET_2,
					UpgradeType.ROOM3_BOOKCASE_3,
					UpgradeType.ROOM3_FRIDGE_3,
					UpgradeType.ROOM3_PHONE_4,
					UpgradeType.ROOM3_SAFE,
					UpgradeType.ROOM3_IPAD,
					UpgradeType.ROOM3_LAMP_4
                })
            }  
        };

        /// <summary>
        /// Any SceneType other than Room1, Room2 or Room3 throws a SystemException instead of
        /// returning null.
        /// </summary>
        public static Room GetRoom(SceneType type) {
            if (!_rooms.ContainsKey(type)) {
                throw new System.SystemException("Missing room for type : \"" + type + "\"");
            }
            return _rooms[type];
        }
    }
}
