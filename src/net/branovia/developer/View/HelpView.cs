/*
 * Shows a help bubble described by a Help model. It has localized text, face and background
 * sprites chosen by view type, an optional pointing hand, and optional mirroring and vertical
 * offset. Start wires the clicks: a help without an action closes on any click on the view, and a
 * help with an action closes only through the hand button. SetHelp must run before any click.
 * Close hides the view, raises OnHelpClosed with the help, and then destroys the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net.branovia.developer.Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    [RequireComponent(typeof(Button))]
    public class HelpView : MonoBehaviour
    {
        [SerializeField]
        private LocalizedText _text;
        [SerializeField]
        private RectTransform _faceParent;
        [SerializeField]
        private Image _faceImage;
        [SerializeField]
        private Image _textBackImage;
        [SerializeField]
        private Image _shadowImage;
        [SerializeField]
        private Button _clickHand;
        [SerializeField]
        private List<Skin> _skins;

        private Help _help;

        void Start()
        {
            GetComponent<Button>().onClick.AddListener(() =>
            {
                if (!_help.HasAction)
                {
                    Close();
                }
            });
            _clickHand.onClick.AddListener(() =>
            {
                if (_help.HasAction)
                {
                    Close();
                }
            });
        }

        private void Close()
        {
            gameObject.SetActive(false);
            // The event is raised before Destroy, so handlers can still reach the object.
            if(OnHelpClosed != null)
				OnHelpClosed(_help);
            Destroy(gameObject);
        }

        public void SetHelp(Help help)
        {
            _help = help;
            _text.SetText(help.TextKey);
            // FirstOrDefault returns null when no Skin matches, and the next line would then fail.
            // _skins therefore needs an entry for every view type in use.
            var skin = _skins.FirstOrDefault(tmpSkin => tmpSkin.HelpViewType == help.ViewType);
            _textBackImage.sprite = skin.TextBackSprite;
            _faceImage.sprite = skin.FaceSprite;
            // The hand and the shadow are never shown together: action helps get the hand, and
            // other helps get the shadow.
            _clickHand.gameObject.SetActive(_help.HasAction);
            _shadowImage.gameObject.SetActive(!_help.HasAction);
            _clickHand.GetComponent<RectTransform>().anchoredPosition = help.HandPosition;
            if (help.Left)
            {
                // Mirroring negates the current scale, so a second SetHelp with Left set on the
                // same view flips it back. The text's own scale is negated as well.
                _faceParent.localScale = new Vector3(-1 * _faceParent.localScale.x, _faceParent.localScale.y, _faceParent.localScale.z);
                var helpTextRect = _text.GetComponent<RectTransform>();
                helpTextRect.localScale = new Vector3(-1 * helpTextRect.localScale.x, helpTextRect.localScale.y, helpTextRect.localScale.z);
            }
            // The shift is added to the current position, so repeated SetHelp calls add their
            // shifts together.
            _faceParent.anchoredPosition = new Vector2(_faceParent.anchoredPosition.x, _faceParent.anchoredPosition.y + help.YShift);
            Debug.Log("[HelpView] SetHelp : l=" + help.Left + "; ys=" + help.YShift);
        }

        [Serializable]
        public class Skin
        {
            [SerializeField]
            public HelpViewType HelpViewType;
            [SerializeField]
            public Sprite TextBackSprite;
            [SerializeField]
            public Sprite FaceSprite;
        }

        public delegate void HelpCloseHandler(Help help);
		public event HelpCloseHandler OnHelpClosed;
    }
}
