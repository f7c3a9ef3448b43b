/*
 * Draws one purchasable item card: icon, localized title and description, bonus rows, a price or
 * count, and one of three buttons (action, used or blocked). Assigning Data redraws the common
 * parts first, then the Shop or Room variant picked by ItemSceneType, so ItemSceneType has to be
 * set before Data. All three buttons call the same ButtonHandler with the current item, and the
 * handler decides what a click means. Awake saves the price text's starting color so that Room
 * mode can switch it to red and back.
 */
using System.Linq;
using net.branovia.developer.Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class PurchaseItemView : MonoBehaviour
    {
        [SerializeField]
        private Image _image;
        [SerializeField]
        private LocalizedText _titleText;
        [SerializeField]
        private LocalizedText _descriptionText;
        [SerializeField]
        private Text _shopCountText;
        [SerializeField]
        private Text _priceText;
        [SerializeField]
        private GameObject _priceParent;
        [SerializeField]
        private BonusView _intBonus;
        [SerializeField]
        private BonusView _healthBonus;
        [SerializeField]
        private BonusView _foodBonus;
        [SerializeField]
        private BonusView _energyBonus;
        [SerializeField]
        private BonusView _moneyBonus;
        [SerializeField]
        private BonusView _popularityBonus;

        [SerializeField]
        private Button _actionButton;
        [SerializeField]
        private LocalizedText _actionButtonText;

        [SerializeField]
        private Button _usedButton;
        [SerializeField]
        private LocalizedText _usedButtonText;        

        [SerializeField]
        private Button _blockedButton;
        [SerializeField]
        private LocalizedText _blockedButtonText;

        /// <summary>
        /// Saved in Awake; Room mode puts it back after showing a zero or negative count in red.
        /// </summary>
        private Color _defaultPriceColor;
        private PurchaseItem _data;

        /// <summary>
        /// Each assignment redraws the whole card, so the same view can be reused for another item.
        /// </summary>
        public PurchaseItem Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateViewCommon();
                switch (ItemSceneType)
                {
                    case SceneType.Shop:
                        UpdateViewShop();
                        break;
                    case SceneType.Room:
                        UpdateViewRoom();
                        break;
                }
            }
        }

        /// <summary>
        /// All three buttons invoke it with the current _data, so it must be assigned before any
        /// button is clicked.
        /// </summary>
        private ItemButtonHandler _buttonHandler;
        public ItemButtonHandler ButtonHandler { get { return _buttonHandler; } set { _buttonHandler = value; } }

        public delegate void ItemButtonHandler(PurchaseItem data);
        public enum SceneType
        {
            Shop,
            Room,
        }

        public enum ItemsType
        {
            Upgrade,
            PcUpgrade,
            Food,
            Healing,
            Rest,
        }

        public SceneType ItemSceneType { get; set; }

        // Use this for initialization
        void Start()
        {
            // The lambdas read _data and _buttonHandler when the click happens, so later
            // assignments take effect without registering the listeners again.
            _actionButton.onClick.AddListener(() => _buttonHandler(_data));
            _blockedButton.onClick.AddListener(() => _buttonHandler(_data));
            _usedButton.onClick.AddListener(() => _buttonHandler(_data));
        }

        private void Awake()
        {
            // The color is captured before any Data assignment can tint the text red.
            _defaultPriceColor = _priceText.color;
        }

        private void UpdateViewCommon()
        {
            // The sprite path is IconsFolder followed directly by IconName; Resources.Load gives
            // null when nothing is at that path.
            _image.sprite = Resources.Load<Sprite>(_data.IconsFolder + _data.IconName);
            _titleText.SetText(_data.TitleKey);
            // Each row shows the first matching bonus in list order, and FirstOrDefault passes
            // null when nothing matches. Health and MaxHealth share one row, so when an item has
            // both, only the one listed first is shown; the food and energy rows work the same
            // way.
            _intBonus.SetBonusData(_data.Bonuses.FirstOrDefault(bonus => bonus.Type == BonusType.Int), _data.SumUpChars);
            _healthBonus.SetBonusData(_data.Bonuses.FirstOrDefault(bonus => bonus.Type == BonusType.Health || bonus.Type == BonusType.MaxHealth), _data.SumUpChars);
            _foodBonus.SetBonusData(_data.Bonuses.FirstOrDefault(bonus => bonus.Type == BonusType.Food || bonus.Type == BonusType.MaxFood), _data.SumUpChars);
            _energyBonus.SetBonusData(_data.Bonuses.FirstOrDefault(bonus => bonus.Type == BonusType.Energy || bonus.Type == BonusType.MaxEnergy), _data.SumUpChars);
            // The money row is always given null here, whatever bonuses the item has.
            _moneyBonus.SetBonusData(null, _data.SumUpChars);
            _popularityBonus.SetBonusData(_data.Bonuses.FirstOrDefault(bonus => bonus.Type == BonusType.Popularity), _data.SumUpChars);
        }

        private void UpdateViewShop()
        {
            // Shop mode always shows the price followed by "$".
            _priceText.text = _data.Price + "$";

            _actionButtonText.SetText("purchase_list_dialog_shop_buy");
            _blockedButtonText.SetText("purchase_list_dialog_shop_blocked");
            _usedButtonText.SetText("purchase_list_dialog_shop_purchased");

            _priceParent.gameObject.SetActive(true);

            // Only Food items show a stock count in the shop.
            if (_data is Food)
            {
                _shopCountText.gameObject.SetActive(true);
                _shopCountText.text = _data.Count.ToString();
            }
            else
            {
                _shopCountText.gameObject.SetActive(false);
            }

            // The checks run in order: level lock, then not purchasable, then not yet bought, then
            // bought. The first one that fails decides the state, so an item that is both
            // level-locked and bought still shows the blocked button.
            if (!_data.UnlockedByLevel)
            {
                _descriptionText.SetText(_data.LockedDescriptionKey);
                // A near-black tint marks items locked by level; every other state restores white.
                _image.color = new Color(0.1f, 0.1f, 0.1f);

                _actionButton.gameObject.SetActive(false);
                _usedButton.gameObject.SetActive(false);
                _blockedButton.gameObject.SetActive(true);
            }
            else if (!_data.Purchaseable)
            {
                _descriptionText.SetText(_data.LockedDescriptionKey);
                _image.color = new Color(1, 1, 1);

                _actionButton.gameObject.SetActive(false);
                _usedButton.gameObject.SetActive(false);
                _blockedButton.gameObject.SetActive(true);
            }
            else if (!_data.Purchased)
            {
                _descriptionText.SetText(_data.UnlockedDescriptionKey);
                _image.color = new Color(1, 1, 1);

                // An Upgrade whose ParentUpgradeType is not NONE shows no button in this state,
                // since the used and blocked buttons are hidden too; every other item shows the
                // buy button.
                _actionButton.gameObject.SetActive(!(_data is Upgrade) || ((Upgrade)_data).ParentUpgradeType == UpgradeType.NONE);
                _usedButton.gameObject.SetActive(false);
                _blockedButton.gameObject.SetActive(false);
            }
            else
            {
                _descriptionText.SetText(_data.UnlockedDescriptionKey);
                _image.color = new Color(1, 1, 1);

                _actionButton.gameObject.SetActive(false);
                _usedButton.gameObject.SetActive(true);
                _blockedButton.gameObject.SetActive(false);
            }
        }

        private void UpdateViewRoom()
        {
            // These keys are set on every redraw, so label changes made further down for an
            // earlier item never carry over.
            _actionButtonText.SetText("purchase_list_dialog_room_apply");
            _blockedButtonText.SetText("purchase_list_dialog_room_blocked");
            _usedButtonText.SetText("purchase_list_dialog_room_applied");

            _shopCountText.gameObject.SetActive(false);

            // Stackable items (not SingleItem) show the owned count in the price slot. A count of
            // 0 or less is shown in red.
            if (!_data.SingleItem)
            {
                long count = _data.Count;
                _priceText.text = count.ToString();
                _priceText.color = count > 0 ? _defaultPriceColor : Color.red;
                _priceParent.gameObject.SetActive(true);
            }
            else
            {
                // A single item shows its price only when it is not yet bought and can be
                // activated; otherwise the price area is hidden and cleared.
                if (!_data.Purchased && _data.Activable)
                {
                    _priceText.color = _defaultPriceColor;
                    _priceText.text = _data.Price + "$";
                    _priceParent.gameObject.SetActive(true);
                }
                else
                {
                    _priceText.color = _defaultPriceColor;
                    _priceText.text = string.Empty;
                    _priceParent.gameObject.SetActive(false);
                }
            }

            // Room states are checked in order: level lock, then not activable, then not yet
            // activated, then activated.
            if (!_data.UnlockedByLevel)
            {
                _descriptionText.SetText(_data.LockedDescriptionKey);
                _image.color = new Color(0.1f, 0.1f, 0.1f);

                _actionButton.gameObject.SetActive(false);

                _usedButton.gameObject.SetActive(false);
                _blockedButton.gameObject.SetActive(true);
            }
            else if (!_data.Activable)
            {
                _descriptionText.SetText(_data.LockedDescriptionKey);
                _image.color = new Color(1, 1, 1);

                _actionButton.gameObject.SetActive(false);
                _usedButton.gameObject.SetActive(false);
                _blockedButton.gameObject.SetActive(true);

                // When the item is not owned, this replaces the generic blocked label set above.
                if (!_data.Purchased)
                {
                    _blockedButtonText.SetText("purchase_list_dialog_room_not_purchased");
                }
            }
            else if (!_data.Activated)
            {
                _descriptionText.SetText(_data.UnlockedDescriptionKey);
                _image.color = new Color(1, 1, 1);
                // The same rule as in the shop: upgrades with a parent upgrade type get no visible
                // button.
                _actionButton.gameObject.SetActive(!(_data is Upgrade) || ((Upgrade)_data).ParentUpgradeType == UpgradeType.NONE);
                _usedButton.gameObject.SetActive(false);
                _blockedButton.gameObject.SetActive(false);

                // The action label depends on the item kind. Any other kind keeps the generic
                // apply label set at the top.
                if (_data is Food)
                {
                    _actionButtonText.SetText("purchase_list_dialog_room_apply_food");
                }
                else if (_data is Recreation)
                {
                    Recreation recreation = (Recreation) _data;
                    // Only Health and Energy are checked here, not MaxHealth or MaxEnergy. Health
                    // plus Energy gives rest_heal, Health alone gives heal, Energy alone gives
                    // rest, and neither keeps the generic label.
                    if (recreation.Bonuses.Any(bonus => bonus.Type == BonusType.Health)
                        && recreation.Bonuses.Any(bonus => bonus.Type == BonusType.Energy))
                    {
                        _actionButtonText.SetText("purchase_list_dialog_room_apply_rest_heal");
                    }
                    else
                    if (recreation.Bonuses.Any(bonus => bonus.Type == BonusType.Health))
                    {
                        _actionButtonText.SetText("purchase_list_dialog_room_apply_heal");
                    }
                    else
                    if (recreation.Bonuses.Any(bonus => bonus.Type == BonusType.Energy))
                    {
                        _actionButtonText.SetText("purchase_list_dialog_room_apply_rest");
                    }
                }
            }
            else
            {                
                _descriptionText.SetText(_data.UnlockedDescriptionKey);
                _image.color = new Color(1, 1, 1);

                _actionButton.gameObject.SetActive(false);
                _usedButton.gameObject.SetActive(true);
                _blockedButton.gameObject.SetActive(false);
            }
        }
    }
}
