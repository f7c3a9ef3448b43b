/*
 * Shows one row per premium purchase in a scroll list sized to fill the screen below the top
 * panel. Rows come from a pool seeded with the scene's sample object, which is cloned under the
 * same parent when more rows are needed. When fewer are needed, surplus rows are hidden rather
 * than destroyed. A row click starts a purchase through PremPurchaseHelper, and the completion
 * callback rebuilds the list and shows a success or error toast.
 */
using System.Collections.Generic;
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View {
    public class PremPurchaseItemsListDialog : Dialog {

        [SerializeField]
        private GameObject _itemSample;
        [SerializeField]
        private RectTransform _scrollTransform;

        private List<GameObject> _items;

        private void Awake() {
        }

        protected override void Start() {
            PanelScript panel = FindObjectOfType<PanelScript>();

            if (panel != null) {
                float topMargin = panel.GetComponent<RectTransform>().sizeDelta.y;
                float height = 4.8f * (Screen.height * 12.8f) / (Screen.width * 9.6f);
                // The scroll height becomes the space from the panel's lower edge down to the
                // scroll's world y, times 1.0125; the normalized position 1 then shows the top of
                // the list.
                float newHeight = height - topMargin - _scrollTransform.position.y;

                _scrollTransform.sizeDelta = new Vector2(_scrollTransform.sizeDelta.x, newHeight * 1.0125f);
                _scrollTransform.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
            }

            // Rows are built before base.Start runs.
            UpdateCreateItems();

            base.Start();
        }

        public void UpdateCreateItems() {
            if (_items == null) {
                // The sample itself is the first pooled row, so it shows the first purchase
                // instead of staying as a hidden template.
                _items = new List<GameObject> { _itemSample };
            }

            var itemsRootsTransform = _itemSample.GetComponent<RectTransform>().parent;
            var premPurchases = new List<PremPurchase>(global::Helpers.PremPurchasesContainer.GetPremPurchases());

            Debug.Log("[PPILD] UpdateCreateItems : vc=" + _items.Count + "; pc=" + premPurchases.Count);

            // The loop runs to the larger count: with 3 views and 5 purchases it clones 2 more; a
            // later refresh with 2 purchases hides views 2 to 4.
            for (int i = 0; i < _items.Count || i < premPurchases.Count; i ++) {
                if (i < premPurchases.Count) {
                    if (i >= _items.Count) {
                        _items.Add(Instantiate(_itemSample, itemsRootsTransform));
                    }

                    _items[i].SetActive(true);
                    PremPurchaseItemView view = _items[i].GetComponent<PremPurchaseItemView>();

                    view.PremPurchase = premPurchases [i];
                    // This runs on every refresh, including after each purchase, so a reused view
                    // drops its handler first and keeps only one.
                    view.ButtonHandler -= OnItemClicked;
                    view.ButtonHandler += OnItemClicked;
                } else {
                    _items[i].SetActive(false);
                }
            }
        }

        public void OnItemClicked(PremPurchase premPurchase) {
            PremPurchaseHelper.Instance.MakePurchase(premPurchase, OnPurchaseCompleted);
        }

        /// <summary>
        /// The list is refreshed whatever the outcome; a null or empty error means success.
        /// </summary>
        public void OnPurchaseCompleted(string error) {
            UpdateCreateItems();

            if (string.IsNullOrEmpty(error)) {
                FindObjectOfType<SceneDialogs>().ShowToast("prem_shop_purchase_complete_message");
            } else {
                FindObjectOfType<SceneDialogs>().ShowToast("prem_shop_purchase_error_message", error);
            }
        }

    }
}
