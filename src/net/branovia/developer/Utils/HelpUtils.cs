/*
 * Records whether each help entry has been shown, stored in DataHelper as 1 or 0 under the
 * HelpType name.
 */
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;

namespace net.branovia.developer.Utils
{
    public static class HelpUtils
    {
        /// <summary>
        /// The Help overloads pass on the help's Type, so both overloads use the same stored key.
        /// </summary>
        public static void SetHelpShown(Help            help,
                                        bool shown)
        {
            SetHelpShown(help.Type, shown);
        }

        public static void SetHelpShown(HelpType helpType,
                                        bool     shown)
        {
            DataHelper.Instance.SetLong(helpType.ToString(), shown ? 1 : 0);
        }

        public static bool IsHelpShown(Help help)
        {
            return IsHelpShown(help.Type);
        }

        public static bool IsHelpShown(HelpType helpType)
        {
            // Any positive stored value counts as shown.
            return DataHelper.Instance.GetLong(helpType.ToString()) > 0;
        }
    }
}
