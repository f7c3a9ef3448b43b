using System.Collections.Generic;
using Model;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// Offers a few random orders for a workplace; taking one puts it to work there and closes the
    /// dialog.
    /// </summary>
    public class NewOrdersListDialog : Dialog
    {
        private const int OrdersCount = 3;

        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GameObject _itemSample;

        /// <summary>
        /// Without one set, the first free workplace.
        /// </summary>
        public Workplace Workplace { get; set; }

        protected override void Start()
        {
            base.Start();
            _closeButton.onClick.AddListener(Hide);
            if (Workplace == null)
            {
                Workplace = OfficeUtils.GetFreeWorkspace();
            }
            // The sample is item 0, so only extra views are instantiated.
            List<GameObject> items = new List<GameObject> { _itemSample };
            Transform parent = _itemSample.GetComponent<RectTransform>().parent;
            for (int i = 0; i < OrdersCount; i++)
            {
                if (i >= items.Count)
                {
                    items.Add(Instantiate(_itemSample, parent));
                }
                NewOrderItemView view = items[i].GetComponent<NewOrderItemView>();
                view.SetData(OfficeUtils.GetRandomOrder());
                view.ButtonHandler += TakeOrder;
            }
        }

        private void TakeOrder(Order order)
        {
            OfficeUtils.TakeOrderToWork(Workplace, order);
            Hide();
        }
    }
}
