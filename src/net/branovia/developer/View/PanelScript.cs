using UnityEngine;

namespace net.branovia.developer.View
{
    /// <summary>
    /// The scene's top panel. Its two sliders hold the location buttons and the room's action
    /// buttons (food, rest, healing).
    /// </summary>
    public class PanelScript : MonoBehaviour
    {
        public SliderScript _locationButtonSlider;

        public SliderScript _actionActionSlider;

        /// <summary>
        /// Closes both sliders, so a dialog opened under the panel is not covered by them.
        /// </summary>
        public void CollapseSliders()
        {
            _locationButtonSlider.SetExpanded(false, true);
            _actionActionSlider.SetExpanded(false, true);
        }
    }
}
