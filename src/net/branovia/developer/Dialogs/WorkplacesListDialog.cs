/*
 * Lists the office workplaces as item views, cloned from one sample item and reused. A click on an
 * item leads to a purchase, a new order, a cancel or a sale, depending on the workplace and its
 * order. Start wires the close button, shows the stored completed count, sorts the workplaces by
 * Number, and subscribes to "WORKPLACES_CHANGED" and the scene's video callback; OnDestroy removes
 * both subscriptions. Cancelling and selling change player money, experience and energy, rebuild
 * the items and broadcast "PLAYER_STATE_CHANGED". PlayVideo records a workplace, and after a video
 * is shown, that workplace's order start time is moved earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    public class WorkplacesListDialog : net.branovia.Dialogs.Dialogs.Dialog
    {
        [SerializeField]
        private Button _closeButton = null;

        [SerializeField]
        private LocalizedText _completedCountText = null;

        /// <summary>
        /// Serves as the first list item itself. Clones are placed under the same parent.
        /// </summary>
        [SerializeField]
        private GameObject _itemSample = null;

        /// <summary>
        /// Data key for the number of sold orders. Start reads it and SellOrder increments it.
        /// </summary>
        private const string CompleteProjectCountPref = "completed_projects_count";
        /// <summary>
        /// A new list built once in Start, so later changes to the container's membership are not
        /// shown. A refresh only re-renders these same workplaces.
        /// </summary>
        private List<Workplace> _workplaces = null;
        /// <summary>
        /// Item objects aligned by index with _workplaces. They are created on demand and never
        /// destroyed; surplus items are only hidden.
        /// </summary>
        private List<GameObject> _items = null;
        /// <summary>
        /// Subtracted from an order's StartTime each time a video is shown.
        /// </summary>
        private const long VideoTimeSpeedUp = 18000000000L;
        /// <summary>
        /// Set only when the video prompt is confirmed, and read when the scene reports the video
        /// as shown.
        /// </summary>
        private Workplace _videoWorkplace = null;

        protected override void Start()
        {
            base.Start();

            _closeButton.onClick.AddListener(Hide);

            _completedCountText.SetText("office_workplace_count", DataHelper.Instance.GetLong(CompleteProjectCountPref));

            // The sample item is subscribed here because UpdateCreateItems only subscribes the
            // clones it creates.
            _itemSample.GetComponent<WorkplaceItemView>().ButtonHandler += OnItemClicked;
            // Sorting by Number fixes the on-screen order: item i shows the workplace with the
            // i-th lowest Number.
            _workplaces = new List<Workplace>(WorkplacesContainer.GetWorkplaces().OrderBy(delegate(Workplace workplace) { return workplace.Number; }));
            Messenger.AddListener("WORKPLACES_CHANGED", UpdateCreateItems);
            UpdateCreateItems();
            GetComponentInParent<Scene.CommonScene>().AddVideoListener(OnVideoShown);
        }

        private void OnDestroy()
        {
            Messenger.RemoveListener("WORKPLACES_CHANGED", UpdateCreateItems);
            GetComponentInParent<Scene.CommonScene>().RemoveVideoListener(OnVideoShown);
        }

        public void UpdateCreateItems()
        {
            Debug.Log("[WorkplacesLitDialog] UpdateCreateItems : ");

            // The first build seeds the pool with the sample, so index 0 reuses it instead of
            // cloning.
            if (_items == null)
            {
                _items = new List<GameObject> {_itemSample};
            }
            Transform parent = _itemSample.GetComponent<RectTransform>().parent;
            // Runs to the larger of the two counts. With 3 items and 5 workplaces, it clones 2 new
            // items. With 5 items and 3 workplaces, it hides items 3 and 4.
            for (int i = 0; i < _items.Count || i < _workplaces.Count; i++)
            {
                if (i < _workplaces.Count)
                {
                    if (i >= _items.Count)
                    {
                        _items.Add(Instantiate(_itemSample, parent));
                        _items[i].GetComponent<WorkplaceItemView>().ButtonHandler += OnItemClicked;
                    }
                    _items[i].SetActive(true);
                    WorkplaceItemView item = _items[i].GetComponent<WorkplaceItemView>();
                    // Each item gets its workplace and that workplace's current order;
                    // OnItemClicked treats a null order as having none.
                    item.SetData(_workplaces[i], OfficeUtils.GetWorkspaceOrder(_workplaces[i]));
                }
                else
                {
                    _items[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The checks run in order: an unpurchased workplace opens the purchase dialog, no order
        /// opens the new-order dialog, an unfinished order asks to cancel and a completed one asks
        /// to sell.
        /// </summary>
        public void OnItemClicked(Workplace workplace, Order order)
        {
            if (!workplace.Purchased)
            {
                GetComponentInParent<Scene.OfficeScene>().ShowWorkspacePurchaseDialog(workplace);
            }
            else if (order == null)
            {
                GetComponentInParent<Scene.OfficeScene>().ShowNewOrderDialog(workplace);
            }
            else if(!order.Completed)
            {
                // Cancelling happens only on confirmation; the second button has no action.
                FindObjectOfType<Scene.SceneDialogs>().ShowTwoButtonsDialog("office_cancel_order_title", "office_cancel_order_message", delegate
                {
                    CancelOrder(workplace, order);
                }, null);
            }
            else
            {
                FindObjectOfType<Scene.SceneDialogs>().ShowTwoButtonsDialog("office_sell_order_title", "office_sell_order_message", delegate
                {
                    SellOrder(workplace, order);
                }, null);
            }
        }

        private void CancelOrder(Workplace workplace, Order order)
        {
            // Cancelling costs half the order price in cash. For example, a price of 100 takes 50.
            PlayerStateContainer.AddCashMoney(-order.Price/2);
            OfficeUtils.CancelOrder(workplace, order);
            UpdateCreateItems();
            PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);

            Messenger.Broadcast("PLAYER_STATE_CHANGED");
        }

        private void SellOrder(Workplace workplace, Order order)
        {
            // A sale credits the full price to the bank, not to cash, and adds the order's
            // experience before the order is marked sold.
            PlayerStateContainer.AddBankMoney(order.Price);
            PlayerStateContainer.AddExp(OfficeUtils.GetOrderExp(order));
            OfficeUtils.SetOrderSold(workplace, order, true);
            UpdateCreateItems();
            PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);

            Messenger.Broadcast("PLAYER_STATE_CHANGED");
            // Increments the stored count by one and shows the value that AppendLong returns.
            _completedCountText.SetText("office_workplace_count",
                DataHelper.Instance.AppendLong(CompleteProjectCountPref, 1)); 
        }

        public void PlayVideo(Workplace workplace)
        {
            // The workplace is recorded only when the prompt is confirmed, so OnVideoShown acts on
            // the most recently confirmed workplace.
            FindObjectOfType<Scene.SceneDialogs>().ShowTwoButtonsDialog("office_play_video_title", "office_play_video_message", delegate
            {
                _videoWorkplace = workplace;
                 GetComponentInParent<Scene.CommonScene>().PlayVideo();
            }, null);
        }

        private void OnVideoShown()
        {
            Order order = OfficeUtils.GetWorkspaceOrder(_videoWorkplace);
            if (order != null)
            {
                // Moving StartTime earlier by the constant makes the order appear to have been
                // running longer.
                order.StartTime -= VideoTimeSpeedUp;
                // The order is saved so the speed-up persists, then the items are rebuilt to show
                // it.
                DataHelper.Instance.SaveOrder(order);
                UpdateCreateItems();
            }
        }
    }
}
