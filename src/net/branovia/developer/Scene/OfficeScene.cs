/*
 * Runs the office screen: whether the office is owned, which workplaces can be bought, and which
 * dialogs office buttons open. Ownership is the stored long "office", where any value above zero
 * means owned. UpdatePurchasedState turns that value into button state and help.
 * CheckPurchasedAndShowDialogIfNeeded gates the workplace list and purchase dialogs, offering the
 * 5000 office purchase instead. Purchases take cash and energy through PlayerStateContainer and
 * then broadcast "PLAYER_STATE_CHANGED".
 */
using System.Linq;
using Dialogs;
using Helpers;
using JetBrains.Annotations;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Messenger = net.branovia.developer.Helpers.Messenger;

namespace net.branovia.developer.Scene
{
    public class OfficeScene : MonoBehaviour
    {
        private const long Price1 = 4500;
        private const long Price2 = 500;

        /// <summary>
        /// Usable only once the office is owned: UpdatePurchasedState enables and shows them, or
        /// disables them and turns them and their child images clear.
        /// </summary>
        [SerializeField]
        private Button[] _officeButtons;

        // Use this for initialization
        protected void Start()
        {
            // Visibility is refreshed before subscribing, so the views are correct even if no
            // change message ever arrives. The purchase check runs last and opens the buy-office
            // dialog at once when the office is not owned.
            UpdateWorkplacesVisibility ();
            Messenger.AddListener("WORKPLACES_CHANGED", UpdateWorkplacesVisibility);
            UpdatePurchasedState();
            CheckPurchasedAndShowDialogIfNeeded();
        }

        private void OnDestroy()
        {
            // Without this, the next "WORKPLACES_CHANGED" broadcast would still call
            // UpdateWorkplacesVisibility on this destroyed component.
            Messenger.RemoveListener("WORKPLACES_CHANGED", UpdateWorkplacesVisibility);
        }

        public void UpdatePurchasedState()
        {
            Debug.Log("[OfficeScene] UpdatePurchasedState : " + DataHelper.Instance.GetLong("office"));
            bool purchased = (DataHelper.Instance.GetLong("office") > 0);

            foreach (Button btn in _officeButtons)
            {
                btn.interactable = purchased;
                btn.image.color = (purchased) ? UnityEngine.Color.white : UnityEngine.Color.clear;
                // Enumerating a RectTransform yields only its direct children, so images nested
                // deeper keep their colour.
                foreach (
                    RectTransform rectTransform in
                        btn.GetComponent<RectTransform>())
                {
                    rectTransform.GetComponent<Image>().color = (purchased) ? UnityEngine.Color.white : UnityEngine.Color.clear;
                }
            }

            if (purchased)
            {
                HelpScene helpScene = GetComponent<HelpScene>();
                // Any calls ShowHelp in order and stops at the first call that returns true, so
                // HELP_44 is tried directly only when the greetings help is not shown. The
                // callback passed with either type asks for HELP_44.
                new[]
                {
                    HelpType.HELP_43_OFFICE_GREETINGS,
                    HelpType.HELP_44_OFFICE_COMPLETED
                }.Any(type => helpScene.ShowHelp(type, help => { helpScene.ShowHelp(HelpType.HELP_44_OFFICE_COMPLETED, null); }));
            }
        }

        public void UpdateWorkplacesVisibility()
        {
            // Passing true includes inactive children, so views that are hidden now can be made
            // visible again.
            foreach (var workplaceView in GetComponentsInChildren<WorkplaceSceneView>(true))
            {
                workplaceView.UpdateVisibility();
            }
        }


        public void ShowWorkspacesListDialog()
        {
            // False means the office is not owned and the buy-office dialog has been opened
            // instead.
            if (CheckPurchasedAndShowDialogIfNeeded())
            {
                FindObjectOfType<SceneDialogs>().ShowWorkplacesDialog();
            }
        }

        public void ShowWorkspacePurchaseDialog(Workplace workplace)
        {
            if (CheckPurchasedAndShowDialogIfNeeded())
            {
                FindObjectOfType<SceneDialogs>().ShowTwoButtonsDialog("office_buy_workplace_title", new object[0],
                    "office_buy_workplace_message", new object[] {workplace.Price},
                    () => BuyWorkplace(workplace));
            }
        }

        public void ShowWorkspacePurchaseDialog()
        {
            if (CheckPurchasedAndShowDialogIfNeeded())
            {
                // Picks the unbought workplace with the lowest Number. With workplaces 1, 2 and 3
                // where only 1 is bought, workplace 2 is offered; if all are bought the result is
                // null.
                Workplace workplace = WorkplacesContainer.GetWorkplaces()
                    .OrderBy(tmpWorkplace => tmpWorkplace.Number)
                    .FirstOrDefault(tmpWorkplace => !tmpWorkplace.Purchased);
                if (workplace != null)
                {
                    ShowWorkspacePurchaseDialog(workplace);
                }
                else
                {
                    FindObjectOfType<SceneDialogs>().ShowToast("office_all_workplaces_purchased");
                }
            }
        }

        private void BuyWorkplace(Workplace workplace)
        {
            // Cash equal to the price is enough: cash 500 buys a 500 workplace and leaves 0, while
            // 499 fails. A negative balance, such as -100, gets the less-zero texts.
            if (PlayerStateContainer.GetCashMoney() < workplace.Price)
            {
                if (PlayerStateContainer.GetCashMoney() >= 0)
                {
					FindObjectOfType<SceneDialogs>().ShowOneButtonDialog("no_enough_money_title",
						"no_enough_money_message");
                }
                else
                {
					FindObjectOfType<SceneDialogs>().ShowOneButtonDialog("no_enough_money_title_less_zero",
						"no_enough_money_message_less_zero");
                }

                return;
            }

            PlayerStateContainer.AddCashMoney(-workplace.Price);
            OfficeUtils.SetWorkplacePurchased(workplace, true);
            PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
            Messenger.Broadcast("PLAYER_STATE_CHANGED");
        }

        public void ShowNewOrderDialog()
        {
            ShowNewOrderDialog(OfficeUtils.GetFreeWorkspace());
        }

        public void ShowNewOrderDialog([CanBeNull] Workplace workplace)
        {
            if (workplace != null)
            {
                FindObjectOfType<SceneDialogs>().ShowNewOrdersDialog(workplace);
            }
            else
            {
                FindObjectOfType<SceneDialogs>().ShowToast("office_no_free_workplace");
            }
        }

        private bool CheckPurchasedAndShowDialogIfNeeded()
        {
			// This only opens the dialog and returns false at once. A successful purchase in the
			// callback does not resume the caller's action, so the player has to press again.
			if (DataHelper.Instance.GetLong ("office") <= 0) {
				FindObjectOfType<SceneDialogs>().
				ShowTwoButtonsDialog("buy_office_title", new object[0], "buy_office_description", new object[]{5000L},
                    () =>
                    {
                        if (PlayerStateContainer.GetCashMoney() < 5000)
                        {
                            if (PlayerStateContainer.GetCashMoney() >= 0)
                            {
                                FindObjectOfType<SceneDialogs>().ShowOneButtonDialog("no_enough_money_title",
                                    "no_enough_money_message");
                            }
                            else
                            {
                                FindObjectOfType<SceneDialogs>().ShowOneButtonDialog("no_enough_money_title_less_zero",
                                    "no_enough_money_message_less_zero");
                            }

                            return;
                        }

                        // After paying, the flag is set to 1 and UpdatePurchasedState runs right
                        // away, which enables the office buttons and shows the office help without
                        // a reload.
                        PlayerStateContainer.AddCashMoney(-5000);
                        DataHelper.Instance.SetLong("office", 1);
                        UpdatePurchasedState();
                        PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
                        Messenger.Broadcast("PLAYER_STATE_CHANGED");
                        ServicesHelper.Instance.SendAchiev("ACHIEVEMENT_ID_PLACEHOLDER");
                    }
                );
					return false;
            }
			return true;
        }
    }
}
