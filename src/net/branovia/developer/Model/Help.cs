/*
 * Describes one help step: its type, how it is shown, its text key, the step that follows, and
 * where a hand pointer goes, if any. The public constructors cover the allowed combinations of
 * these, and all of them funnel into one private constructor.
 */
using UnityEngine;

namespace net.branovia.developer.Model
{
    public class Help
    {
        public Help(HelpType type, HelpViewType viewType, string textKey, HelpType nextType) : this(type, viewType, textKey, new Vector2(), false, false, 0f, nextType)
        {
        }

        public Help(HelpType type, HelpViewType viewType, string textKey, Vector2 handPosition, HelpType nextType) : this(type, viewType, textKey, handPosition, true, false, 0f, nextType)
        {
        }

        public Help(HelpType type, HelpViewType viewType, string textKey, Vector2 handPosition, float yShift, HelpType nextType) : this(type, viewType, textKey, handPosition, true, false, yShift, nextType)
        {
        }

        public Help(HelpType type, HelpViewType viewType, string textKey, bool left, float yShift, HelpType nextType) : this(type, viewType, textKey, new Vector2(), false, left, yShift, nextType)
        {
        }

        public Help(HelpType type, HelpViewType viewType, string textKey, Vector2 handPosition, bool left, float yShift, HelpType nextType) : this(type, viewType, textKey, handPosition, true, left, yShift, nextType)
        {
        }

        /// <summary>
        /// HasAction comes from handAllowed, which is true exactly for the overloads that take a
        /// hand position. The others pass an empty Vector2 and false. Left defaults to false and
        /// YShift to 0 wherever an overload doesn't take them. Example: the four-argument form
        /// gives no action, not left, and a shift of 0.
        /// </summary>
        private Help(HelpType type, HelpViewType viewType, string textKey, Vector2 handPosition, bool handAllowed, bool left, float yShift, HelpType nextType)
        {
            Type = type;
            ViewType = viewType;
            TextKey = textKey;
            NextType = nextType;
            HandPosition = handPosition;
            HasAction = handAllowed;
            Left = left;
            YShift = yShift;
        }

        public HelpType Type { get; private set; }
        public HelpViewType ViewType { get; private set; }
        public string TextKey { get; private set; }
        /// <summary>
        /// NextType links help steps into a chain by their type.
        /// </summary>
        public HelpType NextType { get; private set; }
        public Vector2 HandPosition { get; private set; }
        public bool Left { get; private set; }
        public float YShift { get; private set; }
        public bool HasAction { get; private set; }
    }
}
