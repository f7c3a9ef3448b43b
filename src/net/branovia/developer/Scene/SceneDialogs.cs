using System.Collections.Generic;
using System.Linq;
using Dialogs;
using JetBrains.Annotations;
using Model;
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Dialogs;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using UnityEngine;
using Dialog = net.branovia.Dialogs.Dialogs.Dialog;

namespace net.branovia.developer.Scene
{
    /// <summary>
    /// Creates each game dialog from its prefab and pushes it into a single container, so the back
    /// key and the conflict handling work the same for all of them.
    /// </summary>
    public class SceneDialogs : MonoBehaviour
    {
        [SerializeField]
        private GameObject _statsDialogPrefab;

        [SerializeField]
        private GameObject _playerViewDialogPrefab;

        [SerializeField]
        private GameObject _levelUpDialogPrefab;

        [SerializeField]
        private GameObject _commonDialogPrefab;

        [SerializeField]
        private GameObject _menuDialogPrefab;

        [SerializeField]
        private GameObject _programmTypeDialogPrefab;

        [SerializeField]
        private GameObject _appCompleteDialogPrefab;

        [SerializeField]
        private GameObject _appAuctionDialogPrefab;

        [SerializeField]
        private GameObject _purchasesListDialogPrefab;

        [SerializeField]
        private GameObject _premPurchasesListDialogPrefab;

        [SerializeField]
        private GameObject _bankInfoDialogPrefab;

        [SerializeField]
        private GameObject _bankWithdrawDialogPrefab;

        [SerializeField]
        private GameObject _bankTaxDialogPrefab;

        [SerializeField]
        private GameObject _bankDepositTypeDialogPrefab;

        [SerializeField]
        private GameObject _bankDepositDialogPrefab;

        //Office
        [SerializeField]
        private GameObject _workplacesDialogPrefab;

        [SerializeField]
        private GameObject _newOrdersDialogPrefab;

        //--Conferece
        [SerializeField]
        private GameObject _confCompetitionListDialog;

        [SerializeField]
        private GameObject _competitionDialogPrefab;

        [SerializeField]
        private GameObject _listenConfDialogPrefab;

        [SerializeField]
        private GameObject _talkConfDialogPrefab;

        [SerializeField]
        private GameObject _winDialogPrefab;

        //Room
        [SerializeField]
        private GameObject _pcDialogPrefab;

        [SerializeField]
        private GameObject _progressLayoutPrefab;

        private GameObject _progressLayout;

        private DialogContainer _dialogContainer;
        private PanelScript _panel;

        public DialogContainer DialogContainer
        {
            get { return _dialogContainer; }
        }

        private void Awake()
        {
            // Needs a Canvas in the scene during Awake; FindObjectOfType returns whichever one it
            // finds first.
            _dialogContainer = new DialogContainer(FindObjectOfType<Canvas>().GetComponent<RectTransform>());
            // Kept so dialogs marked as conflicting can collapse the panel's sliders.
            _panel = FindObjectOfType<PanelScript>();
        }

        private void Start()
        {
        }

        /// <summary>
        /// Returns true when the back key closed the top dialog, false when there was no dialog for
        /// it to close.
        /// </summary>
        public bool OnBackKey()
        {
            if (!_dialogContainer.HasActiveDialog())
            {
                return false;
            }
            _dialogContainer.PopDialog();
            return true;
        }

        public void ShowDialog(GameObject dialog)
        {
            _dialogContainer.ShowDialog(dialog);
            // The conflicting flag must already be set on the prefab instance before this runs,
            // because it is read only once, at show time. The panel is then moved to the last
            // sibling so it draws above the dialog.
            if (dialog.GetComponent<Dialog>().IsConflicting())
            {
                _panel.CollapseSliders();
                _panel.GetComponent<RectTransform>().SetAsLastSibling();
            }
        }

        public void HideConflictingDialogs()
        {
            _dialogContainer.HideConflictingDialogs();
        }

        /// <summary>
        /// The neutral button is turned off, leaving only the positive and negative buttons; a null
        /// negative handler is passed to the dialog as is.
        /// </summary>
        public void ShowTwoButtonsDialog(string titleKey, string messageKey, CommonDialog.PositiveHandler positiveHandler,
            CommonDialog.NegativeHandler negativeHandler = null)
        {
            GameObject gameObject = Instantiate(_commonDialogPrefab);
            gameObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey)
                .SetMessage(messageKey)
                .SetNeutralEnabled(false)
                .SetPositiveHandler(positiveHandler)
                .SetNegativeHandler(negativeHandler);

            ShowDialog(gameObject);
        }

        /// <summary>
        /// Same as the overload above, but adds format arguments to the title and message keys;
        /// either array may be null.
        /// </summary>
        public void ShowTwoButtonsDialog(string titleKey, [CanBeNull] object[] titleArgs, string messageKey, [CanBeNull] object[] messageArgs, CommonDialog.PositiveHandler positiveHandler,
            CommonDialog.NegativeHandler negativeHandler = null)
        {
            GameObject gameObject = Instantiate(_commonDialogPrefab);
            gameObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey, titleArgs)
                .SetMessage(messageKey, messageArgs)
                .SetNeutralEnabled(false)
                .SetPositiveHandler(positiveHandler)
                .SetNegativeHandler(negativeHandler);
            ShowDialog(gameObject);
        }

        /// <summary>
        /// Only the neutral button stays on, and the handler may be null.
        /// </summary>
        public void ShowOneButtonDialog(string titleKey, string messageKey, CommonDialog.NeutralHandler handler = null)
        {
            GameObject gameObject = Instantiate(_commonDialogPrefab);
            gameObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey)
                .SetMessage(messageKey)
                .SetPositiveEnabled(false)
                .SetNegativeEnabled(false)
                .SetNeutralHandler(handler);

            ShowDialog(gameObject);
        }

        public void ShowOneButtonDialog(string titleKey, [CanBeNull] object[] titleArgs, string messageKey, [CanBeNull] object[] messageArgs, CommonDialog.NeutralHandler handler = null)
        {
            GameObject gameObject = Instantiate(_commonDialogPrefab);
            gameObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey, titleArgs)
                .SetMessage(messageKey, messageArgs)
                .SetPositiveEnabled(false)
                .SetNegativeEnabled(false)
                .SetNeutralHandler(handler);

            ShowDialog(gameObject);
        }

        public void ShowMenuDialog()
        {
            // Acts as a toggle: when a menu dialog is open, this call hides it and opens nothing.
            if (_dialogContainer.HideDialogOfType(typeof(MenuDialog)))
            {
                Debug.Log("[SceneDialogs] ShowMenuDialog : " + false);
                return;
            }
            Debug.Log("[SceneDialogs] ShowMenuDialog : " + true);
            GameObject gameObject = Instantiate(_menuDialogPrefab);
            gameObject.GetComponent<Dialog>().SetConflicting(true);
            ShowDialog(gameObject);
        }

        public void ShowStatsDialog(Dialog.OnDialogHidden onDialogHidden)
        {
        	// A second call while the stats dialog is open closes it instead of stacking another
        	// copy.
        	if (_dialogContainer.HideDialogOfType(typeof(PlayerStatsDialog)))
        	{
        		return;
        	}

            GameObject gameObject = Instantiate(_statsDialogPrefab);
            gameObject.GetComponent<Dialog>()
                .SetConflicting(true)
                .AddHiddenDelegate(onDialogHidden);
            ShowDialog(gameObject);

            // Runs after ShowDialog so the panel stays on top even if another conflicting dialog
            // has been shown in the meantime.
            FindObjectOfType<PanelScript>().GetComponent<RectTransform>().SetAsLastSibling();
        }

        public void ShowPlayerViewDialog(Dialog.OnDialogHidden onDialogHidden = null)
        {
            Debug.Log("[SceneDialogs] ShowPlayerViewDialog : ");

            GameObject gameObject = Instantiate(_playerViewDialogPrefab);
            gameObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);

            ShowDialog(gameObject);
        }

        public void ShowNewLevelDialog()
        {
            GameObject gameObject = Instantiate(_levelUpDialogPrefab);
            ShowDialog(gameObject);
        }

        public void ShowProgrammTypeDialog(Dialog.OnDialogHidden onDialogHidden)
        {
            GameObject gameObject = Instantiate(_programmTypeDialogPrefab);
            gameObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);
            ShowDialog(gameObject);
        }

        public void ShowAppCompleteDialog(Dialog.OnDialogHidden onDialogHidden, App app)
        {
            GameObject gameObject = Instantiate(_appCompleteDialogPrefab);
            gameObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);
            gameObject.GetComponent<AppCompleteDialog>().App = app;
            ShowDialog(gameObject);
        }

        public void ShowAppAuctionDialog(Dialog.OnDialogHidden onDialogHidden, App app)
        {
            GameObject gameObject = Instantiate(_appAuctionDialogPrefab);
            gameObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);
            gameObject.GetComponent<net.branovia.developer.Dialogs.AppAuctionDialog>().App = app;
            ShowDialog(gameObject);
        }

        public void ShowPurchaseItemsDialog<T>(PurchaseItemView.SceneType viewSceneType,
                                                    PurchaseItemView.ItemsType viewItemsType,
                                                    IEnumerable<T> itemDatas, Dialog.OnDialogHidden onDialogHidden)
            where T : PurchaseItem
        {
            // Closes an open list for this items type and stops, so the button acts as a toggle.
            if (_dialogContainer.HidePurchaseItemsListDialogs(viewItemsType))
            {
                return;
            }

            GameObject gameObject = Instantiate(_purchasesListDialogPrefab);
            PurchaseItemsListDialog dialog = gameObject.GetComponent<PurchaseItemsListDialog>();

            dialog.SceneType = viewSceneType;
            dialog.ItemsType = viewItemsType;
            // Copies the items into a new list, so later changes to the caller's sequence do not
            // reach the dialog. Cast throws if an element is not a PurchaseItem.
            dialog.PurchaseItems = new List<PurchaseItem>(itemDatas.Cast<PurchaseItem>());

            dialog.SetConflicting(true)
                .AddHiddenDelegate(onDialogHidden);
            ShowDialog(gameObject);
        }

        public void ShowPremPurchaseItemsDialog(Dialog.OnDialogHidden onDialogHidden)
        {
            if (_dialogContainer.HideDialogOfType(typeof(PremPurchaseItemsListDialog)))
            {
                return;
            }

            GameObject gameObject = Instantiate(_premPurchasesListDialogPrefab);
            Dialog dialog = gameObject.GetComponent<Dialog>();

            dialog.SetConflicting(true)
                .AddHiddenDelegate(onDialogHidden);
            ShowDialog(gameObject);
        }

        public void ShowBankTaxDialog()
        {
            GameObject gameObject = Instantiate(_bankTaxDialogPrefab);
            ShowDialog(gameObject);
        }

        public void ShowBankWithdrawDialog()
        {
            GameObject gameObject = Instantiate(_bankWithdrawDialogPrefab);
            ShowDialog(gameObject);
        }

        public void ShowBankInfoDialog()
        {
            GameObject gameObject = Instantiate(_bankInfoDialogPrefab);
            ShowDialog(gameObject);
        }

        public void ShowBankDepositTypeDialog()
        {
            GameObject gameObject = Instantiate(_bankDepositTypeDialogPrefab);
            ShowDialog(gameObject);
        }

        public void ShowBankDepositDialog()
        {
            GameObject gameObject = Instantiate(_bankDepositDialogPrefab);
            ShowDialog(gameObject);
        }

        //====================
        //  OFFICE
        //====================

        public void ShowWorkplacesDialog()
        {
            GameObject gameObject = Instantiate(_workplacesDialogPrefab);
            ShowDialog(gameObject);
        }

        public void ShowNewOrdersDialog(Workplace workplace = null)
        {
            GameObject gameObject = Instantiate(_newOrdersDialogPrefab);
            // With no workplace the dialog is shown without one, and the dialog's own default
            // applies.
            if (workplace != null)
            {
                var dialog = gameObject.GetComponent<NewOrdersListDialog>();
                dialog.Workplace = workplace;
            }
            ShowDialog(gameObject);
        }

        //====================
        //  CONFERENCE
        //====================

        public void ShowConfCompetitionListDialog(List<ConfCompetition> confCompetitions)
        {
            GameObject gameObject = Instantiate(_confCompetitionListDialog);
            var dialog = gameObject.GetComponent<ConfCompetitionListDialog>();
            dialog.ConfCompetitions = confCompetitions;
            ShowDialog(gameObject);
        }

        public void ShowCompetitionDialog(ConfCompetition confCompetition,
            [NotNull] Competition.ResultHandler resultHandler, Dialog.OnDialogHidden dialogHidden = null)
        {
            GameObject gameObject = Instantiate(_competitionDialogPrefab);
            var dialog = gameObject.GetComponent<Competition>();
            dialog.ConfCompetition = confCompetition;
            // The handler is subscribed here and never removed; it lives as long as the dialog
            // object does.
            dialog.CompetitionEnded += resultHandler;
            // The hidden delegate is optional and is added only when given.
            if (dialogHidden != null)
            {
                dialog.AddHiddenDelegate(dialogHidden);
            }
            ShowDialog(gameObject);
        }

        public void ShowListenConfDialog(ConfCompetition confCompetition,
            [NotNull] ConferenceListenDialog.ResultHandler resultHandler, Dialog.OnDialogHidden dialogHidden = null)
        {
            GameObject gameObject = Instantiate(_listenConfDialogPrefab);
            var dialog = gameObject.GetComponent<ConferenceListenDialog>();
            dialog.ConfCompetition = confCompetition;
            dialog.ConferenceEnded += resultHandler;
            if (dialogHidden != null)
            {
                dialog.AddHiddenDelegate(dialogHidden);
            }
            ShowDialog(gameObject);
        }

        public void ShowTalkConfDialog(ConfCompetition confCompetition,
            [NotNull] ConferenceTalkDialog.ResultHandler resultHandler, Dialog.OnDialogHidden dialogHidden = null)
        {
            GameObject gameObject = Instantiate(_talkConfDialogPrefab);
            var dialog = gameObject.GetComponent<ConferenceTalkDialog>();
            dialog.ConfCompetition = confCompetition;
            dialog.ConferenceEnded += resultHandler;
            if (dialogHidden != null)
            {
                dialog.AddHiddenDelegate(dialogHidden);
            }
            ShowDialog(gameObject);
        }

        public void ShowWinDialog(ConfCompetition confCompetition)
        {
            GameObject gameObject = Instantiate(_winDialogPrefab);
            gameObject.GetComponent<WinDialog>().ConfCompetition = confCompetition;
            ShowDialog(gameObject);
        }

        //========================
        // OTHER
        //========================

        /// <summary>
        /// The no-money message for a purchase that cash does not cover; a negative balance gets its
        /// own texts.
        /// </summary>
        public void ShowNoEnoughMoneyDialog()
        {
            if (global::Helpers.PlayerStateContainer.GetCashMoney() >= 0)
            {
                ShowOneButtonDialog("no_enough_money_title", "no_enough_money_message");
            }
            else
            {
                ShowOneButtonDialog("no_enough_money_title_less_zero", "no_enough_money_message_less_zero");
            }
        }

        public void ShowToast(string textKey)
        {
            // Toasts are one-button dialogs with an empty title, so they have to be closed like
            // any other dialog.
            ShowOneButtonDialog(string.Empty, textKey, null);
        }

        public void ShowToast(string textKey, params object[] objects)
        {
            // An empty array stands for "no title arguments"; only the message text is formatted.
            ShowOneButtonDialog(string.Empty, new object[0], textKey, objects, null);
        }

        //================================
        //=============ROOM===============
        //================================

        public void ShowPcDialog()
        {
            // Toggle: a second tap closes the open PC dialog.
            if (_dialogContainer.HideDialogOfType(typeof(PcCoderDialog)))
            {
                return;
            }
            GameObject gameObject = Instantiate(_pcDialogPrefab);
            gameObject.GetComponent<Dialog>().SetConflicting(true);
            ShowDialog(gameObject);
        }

        //=========================================
        //--------------OTHER----------------------
        //=========================================

        public void ShowProgress()
        {
            // Keeps at most one progress overlay at a time, so repeated calls do not stack
            // overlays.
            if (_progressLayout == null)
            {
                _progressLayout =
                    Instantiate(_progressLayoutPrefab, FindObjectOfType<Canvas>().GetComponent<RectTransform>());
            }
        }

        public void HideProgress()
        {
            if (_progressLayout != null)
            {
                // Deactivates the overlay first because Destroy takes effect only at the end of
                // the frame; clearing the field lets the next ShowProgress create a new one.
                _progressLayout.SetActive(false);
                Destroy(_progressLayout);
                _progressLayout = null;
            }
        }
    }
}
