using UnityEngine;

namespace net.branovia.developer.Utils {
    public static class ViewUtils {
        /// <summary>
        /// Half the visible height in world units, scaled from a 12.8 x 9.6 reference by the
        /// screen's aspect ratio, as the stats and menu dialogs compute it.
        /// </summary>
        public static float GetScreenHalfHeight() {
            return 4.8f * (Screen.height * 12.8f) / (Screen.width * 9.6f);
        }
    }
}
