/*
 * Shows one premium purchase and raises ButtonHandler with it when its button is clicked;
 * assigning PremPurchase fills in the whole view.
 */
using net.branovia.developer.Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class PremPurchaseItemView : MonoBehaviour
    {
        [SerializeField] 
        private Image _image;
        
        [SerializeField]
        private LocalizedText _titleText;

        [SerializeField]
        private LocalizedText _descriptionText;

        [SerializeField]
        private Text _priceText;
        
        [SerializeField]
        private Button _button;

        [SerializeField]
        private LocalizedText _buttonText;
        
        private PremPurchase _premPurchase;

        public delegate void ItemButtonHandler(PremPurchase premPurchase);

        public event ItemButtonHandler ButtonHandler;
        
        public PremPurchase PremPurchase
        {
            get
            {
                return _premPurchase;
            }
            
            // Loads the icon from "PremPurchases/", sets the localized title and description and
            // the price, then sets the button state.
            set
            {
                _premPurchase = value;
                _image.sprite = Resources.Load<Sprite>("PremPurchases/" + value.IconName);
                _titleText.SetText(_premPurchase.TitleKey);
                _descriptionText.SetText(_premPurchase.DescriptionKey);
                _priceText.text = _premPurchase.Price + "$";
                // A purchased item gets a disabled button labelled with the purchased key;
                // otherwise the button is enabled with the buy key.
                if (!_premPurchase.Purchased)
                {
                    _button.interactable = true;
                    _buttonText.SetText("prem_shop_buy");
                }
                else
                {
                    _button.interactable = false;
                    _buttonText.SetText("prem_shop_purchased");
                }
            }
        }


        private void Start()
        {
            // Raises the event with the purchase assigned at click time.
            _button.onClick.AddListener(() => 
            {
                if (ButtonHandler != null)
                {
                    ButtonHandler(_premPurchase);
                }
            });
        }
    }
}
