/*
 * Animates a coding desk: Start chooses the plain or gold PC and keyboard images from premium
 * purchases and hooks press and release on the keyboard button. Each press and each release steps
 * through the keyboard frames, and a click raises OnKeyboardClicked. PrintChars appends characters
 * from a code sample to the on-screen text, continuing from where the previous call stopped.
 * SetCompleted swaps the code text and keyboard button for the completion message.
 */
using System.Collections.Generic;
using System.Linq;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class PcCoderScript : MonoBehaviour
    {
        [SerializeField]
        private Image[] _pcImages;

        [SerializeField]
        private Image[] _keyboardImages;
        /// <summary>
        /// Running count of press and release events that selects the current keyboard frame.
        /// </summary>
        private int _keyboardImagesCounter;

        [SerializeField]
        private Image[] _goldKeyboardPcImages;

        [SerializeField]
        private Image[] _goldPcImages;

        [SerializeField]
        private Image[] _goldKeyboardImages;

        [SerializeField]
        private Text _codeText;

        [SerializeField]
        private GameObject _completeText;

        [SerializeField]
        private Button _keyboardButton;

        public delegate void KeyboardClickHandler();

        public event KeyboardClickHandler OnKeyboardClicked;

        /// <summary>
        /// Code sample fetched once on the first PrintChars call and reused afterwards.
        /// </summary>
        private List<char> _baseCodeChars;
        /// <summary>
        /// Read position in _baseCodeChars that persists across PrintChars calls.
        /// </summary>
        private int _charsCounter;
        /// <summary>
        /// Chooses which keyboard frame set NextKeyboardImage cycles.
        /// </summary>
        private bool _goldKeyboard;

        /// <summary>
        /// Cleared in Awake so printed code starts from empty text.
        /// </summary>
        private void Awake()
        {
             _codeText.text = string.Empty;
        }

        /// <summary>
        /// All keyboard frames start hidden; NextKeyboardImage shows one per event.
        /// </summary>
        public void Start()
        {
            foreach (Image image in _keyboardImages)
            {
                image.gameObject.SetActive(false);
            }

            foreach (Image image in _goldKeyboardImages)
            {
                image.gameObject.SetActive(false);
            }

            // The Pc purchase is checked first, so it takes precedence and replaces the plain PC
            // images with the gold ones.
            if (PremPurchaseUtils.IsPurchased(global::Model.PremPurchaseType.Pc))
            {
                System.Array.ForEach(_pcImages, image => image.gameObject.SetActive(false));
                System.Array.ForEach(_goldKeyboardPcImages, image => image.gameObject.SetActive(true));
                System.Array.ForEach(_goldPcImages, image => image.gameObject.SetActive(true));
                _goldKeyboard = true;
            }
            else if (PremPurchaseUtils.IsPurchased(global::Model.PremPurchaseType.Keyboard))
            {
                System.Array.ForEach(_pcImages, image => image.gameObject.SetActive(true));
                System.Array.ForEach(_goldKeyboardPcImages, image => image.gameObject.SetActive(true));
                System.Array.ForEach(_goldPcImages, image => image.gameObject.SetActive(false));
                _goldKeyboard = true;
            }
            else
            {
                System.Array.ForEach(_pcImages, image => image.gameObject.SetActive(true));
                System.Array.ForEach(_goldKeyboardPcImages, image => image.gameObject.SetActive(false));
                System.Array.ForEach(_goldPcImages, image => image.gameObject.SetActive(false));
                _goldKeyboard = false;
            }

            // An EventTrigger is added so that both pointer down and pointer up advance the
            // keyboard frame, on top of the ordinary click.
            EventTrigger trigger = _keyboardButton.gameObject.AddComponent<EventTrigger>();
            var pointerDown = new EventTrigger.Entry();
            pointerDown.eventID = EventTriggerType.PointerDown;
            pointerDown.callback.AddListener(eventData => OnPointerDown());
            trigger.triggers.Add(pointerDown);

            var pointerUp = new EventTrigger.Entry();
            pointerUp.eventID = EventTriggerType.PointerUp;
            pointerUp.callback.AddListener(eventData => OnPointerUp());
            trigger.triggers.Add(pointerUp);

            _keyboardButton.onClick.AddListener(() => OnKeyboardClicked());
        }

        /// <summary>
        /// Hides the code text and keyboard button and shows the completion object, or the reverse.
        /// </summary>
        public void SetCompleted(bool completed)
        {
            _codeText.gameObject.SetActive(!completed);
            _completeText.gameObject.SetActive(completed);
            _keyboardButton.gameObject.SetActive(!completed);
        }

        public void OnPointerDown()
        {
            NextKeyboardImage();
        }

        public void OnPointerUp()
        {
            NextKeyboardImage();
        }

        private void NextKeyboardImage()
        {
            // The frame set is fixed by the choice made in Start.
            Image[] keyboardImages = _goldKeyboard ? _goldKeyboardImages : _keyboardImages;

            _keyboardImagesCounter++;
            // The modulo uses Length + 1, giving one extra state with no frame shown; with 2
            // frames the counter 1, 2, 3, 4 shows frame 1, none, frame 0, frame 1.
            int activeIndex = _keyboardImagesCounter % (keyboardImages.Length + 1);
            for (int i = 0; i < keyboardImages.Length; i++)
            {
                keyboardImages[i].gameObject.SetActive(activeIndex == i);
            }
        }

        /// <summary>
        /// Whitespace counts as one toward count and any other character as two; the counter is
        /// incremented before reading, so the first call starts at index 1. Example with chars "ab
        /// c" and count 3: 'b' uses two, ' ' uses one, giving "b ".
        /// </summary>
        public void PrintChars(long count)
        {
            if (_baseCodeChars == null)
            {
                _baseCodeChars = CodebaseHelper.Instance.GetRandomCodeChars();
            }
            List<char> printedChars = new List<char>();
            for (int i = 0; i < count; i++)
            {
                _charsCounter++;
                char currentChar = _baseCodeChars[_charsCounter % _baseCodeChars.Count];
                printedChars.Add(currentChar);

                if (!char.IsWhiteSpace(currentChar))
                {
                    i++;
                }
            }

            // Appends to the existing text, so the output grows across calls.
            _codeText.text += new string(printedChars.ToArray());
        }
    }
}
