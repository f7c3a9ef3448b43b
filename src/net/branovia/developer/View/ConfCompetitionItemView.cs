/*
 * Fills one row for a ConfCompetition and reports clicks on its run button. SetData stores the
 * item and fills in the icon, the localized title, price and description, and the three bonus
 * numbers. Start adds a single listener that reads _confCompetition when the click happens.
 * Because of that, calling SetData again rebinds the row without adding more listeners.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class ConfCompetitionItemView : MonoBehaviour
    {
        public delegate void ItemButtonHandler(ConfCompetition confCompetition);

        [SerializeField]
        private Image _iconImage;

        [SerializeField]
        private Button _runButton;
        [SerializeField]
        private LocalizedText _titleText;
        [SerializeField]
        private LocalizedText _priceText;
        [SerializeField]
        private LocalizedText _descriptionText;
        [SerializeField]
        private Text _expBonusText;
        [SerializeField]
        private Text _moneyBonusText;
        [SerializeField]
        private Text _popularityBonusText;

        private ConfCompetition _confCompetition;

        public event ItemButtonHandler ButtonHandler;

        void Start ()
        {
            // A click that comes before SetData passes null to the subscribers.
            _runButton.onClick.AddListener(
                () =>
                {
                    if (ButtonHandler != null)
                    {
                        ButtonHandler(_confCompetition);
                    }
                });
        }

        public void SetData(ConfCompetition confCompetition)
        {
            _confCompetition = confCompetition;

            // Icons are loaded from a Resources/ConfCompetition folder by IconName. If no sprite
            // matches, Resources.Load returns null and the image is left without a sprite.
            _iconImage.sprite = Resources.Load<Sprite>("ConfCompetition/" + _confCompetition.IconName);
            // SetNativeSize resizes the image to the loaded sprite's own pixel size.
            _iconImage.SetNativeSize();

            _titleText.SetText(_confCompetition.NameKey);
            // The price is passed along with the format key rather than as its own text key.
            _priceText.SetText("competition_dialog_price", _confCompetition.Price);
            _descriptionText.SetText(_confCompetition.DescriptionKey);

            _expBonusText.text = _confCompetition.Exp.ToString();
            _moneyBonusText.text = _confCompetition.Money.ToString();
            _popularityBonusText.text = _confCompetition.Popularity.ToString();
        }
    }
}
