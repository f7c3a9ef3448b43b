/*
 * Fills one order entry with icon, localized title and description, price, XP and duration, and
 * raises ButtonHandler with the stored order when the take button is clicked.
 */
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class NewOrderItemView : MonoBehaviour
    {
        /// <summary>
        /// Hours and minutes, each padded to two digits and separated by a period.
        /// </summary>
        private const string TimerFormat = "{0:D2}.{1:D2}";
        
        [SerializeField] 
        private Image _iconImage;
        
        [SerializeField]
        private LocalizedText _titleText;
        
        [SerializeField]
        private LocalizedText _descriptionText;
        
        [SerializeField]
        private Text _priceText;
        
        [SerializeField]
        private Text _expText;
        
        [SerializeField]
        private Text _timerText;
        
        [SerializeField]
        private Button _takeButton;

        private global::Model.Order _order;

        public delegate void ItemButtonHandler(global::Model.Order order);

        public event ItemButtonHandler ButtonHandler;
        
        private void Start()
        {
            // Passes whichever order was last given to SetData, or null if SetData has not been
            // called.
            _takeButton.onClick.AddListener(() =>
            {
                if (ButtonHandler != null)
                {
                    ButtonHandler(_order);
                }
            });
        }

        public void SetData(global::Model.Order order)
        {
            _order = order;
            // Icons load from the "Office/" resources folder, and SetNativeSize resizes the image
            // to the sprite's own dimensions.
            _iconImage.sprite = Resources.Load<Sprite>("Office/" + order.IconName);
            _iconImage.SetNativeSize();
            _titleText.SetText(order.NameKey);
            _descriptionText.SetText(order.DescriptionKey);
            _priceText.text = order.GetCheckedPrice() + "$";
            _expText.text = OfficeUtils.GetOrderExp(order) + " XP";
            // Integer division gives whole hours and the remaining minutes; for example 1 h 30 min
            // of ticks gives 1 and 90 % 60 = 30, shown as "01.30".
            _timerText.text = string.Format(TimerFormat, order.DurationTicks / System.TimeSpan.TicksPerHour, (order.DurationTicks / System.TimeSpan.TicksPerMinute) % 60);
        }
    }
}
