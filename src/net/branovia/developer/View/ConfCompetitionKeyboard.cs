/*
 * Animates key presses. Each pointer down and each pointer up moves one step through
 * _keyboardImages, showing a single image at a time and then an all-off state. Start hides every
 * image so the first step is the first visible change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class ConfCompetitionKeyboard : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField]
        private Image[] _keyboardImages;

        /// <summary>
        /// The counter only grows and is reduced by modulo, so it never needs a reset.
        /// </summary>
        private long _keyboardImagesCounter;

        public void Start()
        {
            foreach (var image in _keyboardImages)
            {
                image.gameObject.SetActive(false);
            }
        }

        #region IPointerDownHandler implementation

        /// <summary>
        /// A full tap advances the cycle twice, once on press and once on release.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            NextKeyboardImage();
        }

        #endregion

        #region IPointerUpHandler implementation

        public void OnPointerUp(PointerEventData eventData)
        {
            NextKeyboardImage();
        }

        #endregion

        private void NextKeyboardImage()
        {
            // With 3 images the counter goes 1, 2, 3, 4, which gives indices 1, 2, 3, 0. That
            // shows image 1, then image 2, then all off, then image 0.
            _keyboardImagesCounter++;
            // The modulo has one slot more than the images; when activeIndex equals Length every
            // image is hidden, giving an all-off state in the cycle.
            var activeIndex = _keyboardImagesCounter%(_keyboardImages.Length + 1);
            for (var i = 0; i < _keyboardImages.Length; i++)
            {
                _keyboardImages[i].gameObject.SetActive(activeIndex == i);
            }
        }
    }
}
