/*
 * Shows the purchase items handed in before Start as a list of views cloned from one sample, and
 * routes each view's button to OnItemClicked. In the shop a click pays and marks the item bought;
 * in the room it applies, eats, or pays for a rest or healing. After every click the views are
 * rebound to the same PurchaseItems and a player-state message is broadcast so that other views
 * refresh. On opening, the title and the tutorial step follow ItemsType and SceneType.
 */
using System.Collections.Generic;
using Helpers;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using PcUpgrade = net.branovia.developer.Model.PcUpgrade.PcUpgrade;

namespace net.branovia.developer.View
{
    /// <summary>
    /// A list of purchase items, one PurchaseItemView each from the sample. In the shop its buttons
    /// buy; in the room they apply what was bought, eat, rest and heal.
    /// </summary>
    public class PurchaseItemsListDialog : Dialog
    {
        [SerializeField]
        private LocalizedText _titleText;

        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GameObject _itemSample;

        /// <summary>
        /// Every view made so far, with the sample first; views are reused and only hidden, never
        /// destroyed, when the list shrinks.
        /// </summary>
        private List<GameObject> _items;

        public PurchaseItemView.SceneType SceneType { get; set; }

        public PurchaseItemView.ItemsType ItemsType { get; set; }

        public List<PurchaseItem> PurchaseItems { get; set; }

        /// <summary>
        /// SceneType, ItemsType and PurchaseItems must be set before Start runs, because all three
        /// are read here, and a null PurchaseItems throws in UpdateCreateItems.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            _closeButton.onClick.AddListener(Hide);
            switch (ItemsType)
            {
                case PurchaseItemView.ItemsType.Upgrade:
                    _titleText.SetText("purchase_list_dialog_upgrades_title");
                    break;
                case PurchaseItemView.ItemsType.PcUpgrade:
                    _titleText.SetText("purchase_list_dialog_pc_upgrades_title");
                    break;
                case PurchaseItemView.ItemsType.Food:
                    _titleText.SetText("purchase_list_dialog_food_title");
                    break;
                case PurchaseItemView.ItemsType.Healing:
                    _titleText.SetText("purchase_list_dialog_healing_title");
                    break;
                case PurchaseItemView.ItemsType.Rest:
                    _titleText.SetText("purchase_list_dialog_rest_title");
                    break;
            }
            UpdateCreateItems();
            ShowHelp();
        }

        public void UpdateCreateItems()
        {
            if (_items == null)
            {
                // The sample is item 0, so only extra views are instantiated.
                _items = new List<GameObject> { _itemSample };
            }
            Transform parent = _itemSample.GetComponent<RectTransform>().parent;
            // Runs to the larger of the two counts: with 3 views and 5 items, views 3 and 4 are
            // cloned under the sample's parent; with 5 views and 2 items, views 2 to 4 are hidden.
            for (int i = 0; i < _items.Count || i < PurchaseItems.Count; i++)
            {
                if (i < PurchaseItems.Count)
                {
                    if (i >= _items.Count)
                    {
                        _items.Add(Instantiate(_itemSample, parent));
                    }
                    _items[i].SetActive(true);
                    PurchaseItemView view = _items[i].GetComponent<PurchaseItemView>();
                    view.ItemSceneType = SceneType;
                    view.Data = PurchaseItems[i];
                    // Each pass rebinds every shown view, so after a click each view reads its
                    // item afresh.
                    view.ButtonHandler = OnItemClicked;
                }
                else
                {
                    _items[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Public so that a view's ButtonHandler can call it; the list is rebound and the message
        /// broadcast even when Buy or Apply returned without changing anything.
        /// </summary>
        public void OnItemClicked(PurchaseItem item)
        {
            if (SceneType == PurchaseItemView.SceneType.Shop)
            {
                Buy(item);
            }
            else
            {
                Apply(item);
            }
            UpdateCreateItems();
            Messenger.Broadcast(Constants.MessagePlayerStateChanged);
        }

        /// <summary>
        /// Pays the price and marks the item bought; food adds one to its stock. Locked and already
        /// bought items do nothing.
        /// </summary>
        private void Buy(PurchaseItem item)
        {
            if (!item.UnlockedByLevel || !item.Purchaseable || (item.SingleItem && item.Purchased))
            {
                return;
            }
            // Paying comes before marking, so an item is recorded only once its price has left
            // cash.
            if (!Pay(item))
            {
                return;
            }
            if (item is Food)
            {
                FoodUtils.BuyFood((Food) item, 1);
            }
            else if (item is Upgrade)
            {
                UpgradeUtils.SetUpgradePurchased(((Upgrade) item).UpgradeType);
            }
            else if (item is PcUpgrade)
            {
                PcUpgradeUtils.SetPcUpgradePurchased(((PcUpgrade) item).PcUpgradeType);
            }
            // Energy is spent only on a completed purchase, because every failed check returns
            // above.
            PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
        }

        /// <summary>
        /// Applies an upgrade or a part, eats one food, or pays for a rest or a healing and takes its
        /// bonuses. Items that can't be applied, or are applied already, do nothing.
        /// </summary>
        private void Apply(PurchaseItem item)
        {
            if (!item.UnlockedByLevel || !item.Activable || item.Activated)
            {
                return;
            }
            if (item is Upgrade)
            {
                UpgradeUtils.ActivateUpgrade(((Upgrade) item).UpgradeType);
                Messenger.Broadcast(Constants.MessageUpgradesChanged);
            }
            else if (item is PcUpgrade)
            {
                PcUpgradeUtils.ActivatePcUpgrade((PcUpgrade) item);
            }
            else if (item is Food)
            {
                FoodUtils.ConsumeFood((Food) item, 1);
            }
            else if (item is Recreation && Pay(item))
            {
                BonusesUtils.ApplyRecreationBonuses((Recreation) item);
            }
        }

        private bool Pay(PurchaseItem item)
        {
            // Cash equal to the price is enough: with 100 in cash, an item priced 100 is paid and
            // leaves 0.
            if (PlayerStateContainer.GetCashMoney() < item.Price)
            {
                // Needs a SceneDialogs object in the scene to tell the player.
                FindObjectOfType<SceneDialogs>().ShowNoEnoughMoneyDialog();
                return false;
            }
            PlayerStateContainer.AddCashMoney(-item.Price);
            return true;
        }

        /// <summary>
        /// The tutorial step for this list, handed to the hint handler of the scene that opened it.
        /// </summary>
        private void ShowHelp()
        {
            // Healing lists, and any type not named below, show no tutorial step.
            HelpType helpType = HelpType.NONE;
            switch (ItemsType)
            {
                case PurchaseItemView.ItemsType.Upgrade:
                    helpType = HelpType.HELP_04_ROOM_APPLY_TABLE;
                    break;
                case PurchaseItemView.ItemsType.PcUpgrade:
                    helpType = HelpType.HELP_06_ROOM_APPLY_PC;
                    break;
                case PurchaseItemView.ItemsType.Food:
                    // Food is the only type whose step depends on the scene: buying in the shop,
                    // eating in the room.
                    helpType = SceneType == PurchaseItemView.SceneType.Shop ? HelpType.HELP_26_SHOP_BUY_FOOD : HelpType.HELP_34_ROOM_EAT;
                    break;
                case PurchaseItemView.ItemsType.Rest:
                    helpType = HelpType.HELP_37_ROOM_USE_RECREATIONS;
                    break;
            }
            if (helpType != HelpType.NONE)
            {
                // Needs a HelpScene above this dialog, and a ShopScene or UpgradeScene per
                // SceneType; the cast gives the conditional's first method group a delegate type,
                // which the second then converts to.
                GetComponentInParent<HelpScene>().ShowHelp(helpType, SceneType == PurchaseItemView.SceneType.Shop
                    ? (HelpView.HelpCloseHandler) GetComponentInParent<ShopScene>().OnHelpClosed
                    : GetComponentInParent<UpgradeScene>().OnHelpClosed);
            }
        }
    }
}
