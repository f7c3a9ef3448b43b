/*
 * Start reads the current level number, puts it in the localized title and gathers the upgrades,
 * PC upgrades, foods, and healing and rest recreations whose UnlockLevel equals that number. It
 * fills one view per item and hands each its PurchaseItem.
 */
using System.Collections.Generic;
using System.Linq;
using Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// Congratulates on the new level and shows the items it unlocks.
    /// </summary>
    public class LevelUpDialog : Dialog
    {
        [SerializeField]
        private LocalizedText _levelText;

        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private GameObject _itemSample;

        protected override void Start()
        {
            base.Start();
            _closeButton.onClick.AddListener(Hide);
            int level = LevelsContainer.GetCurrentLevel().Number;
            _levelText.SetText("level_up_dialog_title", level);
            // Cast turns the upgrades into PurchaseItem so the other lists can be joined to them
            // in one sequence.
            List<PurchaseItem> items = UpgradesContainer.GetUpgrades().Cast<PurchaseItem>()
                .Concat(PcsContainer.GetPcUpgrades())
                .Concat(FoodsContainer.GetAllFoods())
                .Concat(RecreationsContainer.GetHealingRecreations())
                .Concat(RecreationsContainer.GetRestRecreations())
                .Where(item => item.UnlockLevel == level)
                .ToList();
            // The sample is item 0, so only extra views are instantiated.
            _itemSample.SetActive(items.Count > 0);
            // Copies go under the sample's own parent, so they sit beside it in the same layout.
            Transform parent = _itemSample.GetComponent<RectTransform>().parent;
            for (int i = 0; i < items.Count; i++)
            {
                // With three items, the sample shows the first and two copies show the rest. With
                // none, the sample stays hidden and the loop does not run.
                GameObject item = i == 0 ? _itemSample : Instantiate(_itemSample, parent);
                item.GetComponent<NewLevelItem>().PurchaseItem = items[i];
            }
        }
    }
}
