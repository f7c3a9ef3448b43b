/*
 * A two-state toggle. A button click flips IsChecked, and the setter shows either the checked or
 * the unchecked image, logs the new state and raises CheckChanged. Start does not draw the state,
 * so the images stay as the scene set them until the first assignment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class ToggleImageButton : MonoBehaviour
    {
        public delegate void CheckChangedHandler(bool isChecked);

        [SerializeField]
        private Button _button;
        [SerializeField]
        private Image _checkedImage;
        [SerializeField]
        private Image _uncheckedImage;

        private bool _isChecked;

        [SerializeField]
        public event CheckChangedHandler CheckChanged;

        // Use this for initialization
        void Start()
        {
            _button.onClick.AddListener(() =>
            {
                // Goes through the property so that each click also redraws and notifies.
                IsChecked = !_isChecked;
            });
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            // Every assignment redraws and raises CheckChanged, even when the value does not
            // change.
            set
            {
                _isChecked = value;
                UpdateState();
                Debug.Log("[ToggleImageTextButton] Checked= " + _isChecked);
                if (CheckChanged != null)
                {
                    CheckChanged.Invoke(_isChecked);
                }
            }
        }

        private void UpdateState()
        {            
            _checkedImage.gameObject.SetActive(_isChecked);
            _uncheckedImage.gameObject.SetActive(!_isChecked);
        }
    }
}
