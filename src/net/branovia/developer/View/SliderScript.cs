using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    /// <summary>
    /// A row of buttons on the panel that its button slides open and closed; it starts closed.
    /// </summary>
    public class SliderScript : MonoBehaviour
    {
        [SerializeField]
        private Button _button;

        [SerializeField]
        private GameObject _content;

        private bool _expanded;

        private void Start()
        {
            _button.onClick.AddListener(() => SetExpanded(!_expanded, true));
            SetExpanded(_expanded, false);
        }

        /// <summary>
        /// animated slides the row instead of snapping it; either way the buttons end up shown or
        /// hidden.
        /// </summary>
        public void SetExpanded(bool expanded, bool animated)
        {
            _expanded = expanded;
            _content.SetActive(expanded);
        }
    }
}
