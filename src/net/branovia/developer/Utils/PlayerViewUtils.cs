/*
 * Stores the player's chosen icon, background and name as string prefs through DataHelper. The
 * icon and background getters only return names from the fixed lists below.
 */
using System.Linq;
using net.branovia.developer.Helpers;

namespace net.branovia.developer.Utils {
    public static class PlayerViewUtils {
	    private const string IconPrefName = @"player_icon";
        private const string BackPrefName = @"player_back";
        private const string NamePrefName = @"player_name";
        public static string[] PlayerIcons = {
            @"face1",
            @"face2",
            @"face3",
            @"face4",
            @"face5",
            @"face6",
            @"face7",
            @"face8"
        };
        
        public static string[] PlayerBacks = {
            @"face_background1", 
            @"face_background2", 
            @"face_background3", 
            @"face_background4", 
            @"face_background5", 
            @"face_background6", 
            @"face_background7", 
            @"face_background8"
        };

        public static string GetPlayerIcon() {
            string playerIcon = DataHelper.Instance.GetString(IconPrefName);
            // A stored name that is not in the list, including an empty or null one, falls back to
            // the first entry, so an unknown value returns face1.
            return PlayerIcons.FirstOrDefault(s => s.Equals(playerIcon)) ?? PlayerIcons[0];
        }

        /// <summary>
        /// Stores the name as given; a name that is not in the list is only replaced when it is
        /// read back.
        /// </summary>
        public static void SetPlayerIcon(string iconName) {
            DataHelper.Instance.SetString(IconPrefName, iconName);
        }

        public static string GetPlayerBack() {
            string playerBack = DataHelper.Instance.GetString(BackPrefName);
            return PlayerBacks.FirstOrDefault(s => s.Equals(playerBack)) ?? PlayerBacks[0];
        }

        public static void SetPlayerBack(string backName) {
            DataHelper.Instance.SetString(BackPrefName, backName);
        }
        
        public static string GetPlayerName() {
            // Returned exactly as stored, with no fallback.
            return DataHelper.Instance.GetString(NamePrefName);
        }

        public static void SetPlayerName(string name) {
            DataHelper.Instance.SetString(NamePrefName, name);
        }
    }
}
