/*
 * Creates and shows the scene's dialogs. Each Show method instantiates a serialized prefab,
 * configures its component and hands it to one DialogContainer rooted at a Canvas found in the
 * scene. Awake builds that container and caches the PanelScript, so it must run before any Show
 * call. Dialogs marked conflicting collapse the panel's sliders and move the panel to the end of
 * its siblings. The menu, stats, purchase-list, premium-list and PC methods act as toggles: they
 * close an open dialog of their kind instead of opening another. The other methods open a new
 * instance on each call, and one progress overlay is tracked apart from the container.
 */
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
    public class SceneDialogs : MonoBehaviour
    {
        /// <summary>
        /// Prefabs assigned in the Inspector. Each Show call instantiates a fresh copy and
        /// configures that copy, never the prefab.
        /// </summary>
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

        /// <summary>
        /// ShowProgress instantiates this under the canvas and never hands it to the dialog
        /// container, so OnBackKey does not pop it.
        /// </summary>
        [SerializeField]
        private GameObject _progressLayoutPrefab;

        /// <summary>
        /// The live overlay, or null when none is shown; ShowProgress creates at most one and
        /// HideProgress resets this to null.
        /// </summary>
        private GameObject _progressLayout;

        /// <summary>
        /// Holds the scene's open dialogs; created only in Awake and used by every Show, toggle and
        /// back-key path.
        /// </summary>
        private DialogContainer _dialogContainer;
        /// <summary>
        /// Cached in Awake for ShowDialog, which needs it whenever a conflicting dialog opens.
        /// </summary>
        private PanelScript _panel;

        /// <summary>
        /// Read-only; only Awake assigns the container, so callers always get that same instance.
        /// </summary>
        public DialogContainer DialogContainer
        {
            get { return _dialogContainer; }
        }

        private void Awake()
        {
            // Requires an active Canvas in the scene; with several canvases, dialogs are rooted
            // under whichever one FindObjectOfType returns.
            _dialogContainer = new DialogContainer(FindObjectOfType<Canvas>().GetComponent<RectTransform>());
            _panel = FindObjectOfType<PanelScript>();
        }

        private void Start()
        {
        }

        /// <summary>
        /// Returns false when no dialog is open, leaving the back key to the caller. Otherwise it
        /// pops one dialog and reports the key as handled.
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

        /// <summary>
        /// The object must carry a Dialog component. The panel is moved after the container has
        /// shown the dialog, so SetAsLastSibling puts the panel last among its siblings, and Unity
        /// UI draws the last sibling on top.
        /// </summary>
        public void ShowDialog(GameObject dialog)
        {
            _dialogContainer.ShowDialog(dialog);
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
        /// Title and message are keys without format arguments. The neutral button is turned off,
        /// leaving the positive and negative buttons.
        /// </summary>
        public void ShowTwoButtonsDialog(string titleKey, string messageKey, CommonDialog.PositiveHandler positiveHandler,
            CommonDialog.NegativeHandler negativeHandler = null)
        {
            GameObject dialogObject = Instantiate(_commonDialogPrefab);
            dialogObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey)
                .SetMessage(messageKey)
                .SetNeutralEnabled(false)
                .SetPositiveHandler(positiveHandler)
                .SetNegativeHandler(negativeHandler);

            ShowDialog(dialogObject);
        }

        /// <summary>
        /// Same as the overload above, but each key gets format arguments, which may be null;
        /// OfficeScene passes prices this way.
        /// </summary>
        public void ShowTwoButtonsDialog(string titleKey, [CanBeNull] object[] titleArgs, string messageKey, [CanBeNull] object[] messageArgs, CommonDialog.PositiveHandler positiveHandler,
            CommonDialog.NegativeHandler negativeHandler = null)
        {
            GameObject dialogObject = Instantiate(_commonDialogPrefab);
            dialogObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey, titleArgs)
                .SetMessage(messageKey, messageArgs)
                .SetNeutralEnabled(false)
                .SetPositiveHandler(positiveHandler)
                .SetNegativeHandler(negativeHandler);
            ShowDialog(dialogObject);
        }

        /// <summary>
        /// Only the neutral button stays enabled, and handler may be null, as ShowToast passes it.
        /// </summary>
        public void ShowOneButtonDialog(string titleKey, string messageKey, CommonDialog.NeutralHandler handler = null)
        {
            GameObject dialogObject = Instantiate(_commonDialogPrefab);
            dialogObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey)
                .SetMessage(messageKey)
                .SetPositiveEnabled(false)
                .SetNegativeEnabled(false)
                .SetNeutralHandler(handler);

            ShowDialog(dialogObject);
        }

        /// <summary>
        /// Format-argument variant, used by the params form of ShowToast.
        /// </summary>
        public void ShowOneButtonDialog(string titleKey, [CanBeNull] object[] titleArgs, string messageKey, [CanBeNull] object[] messageArgs, CommonDialog.NeutralHandler handler = null)
        {
            GameObject dialogObject = Instantiate(_commonDialogPrefab);
            dialogObject.GetComponent<CommonDialog>()
                .SetTitle(titleKey, titleArgs)
                .SetMessage(messageKey, messageArgs)
                .SetPositiveEnabled(false)
                .SetNegativeEnabled(false)
                .SetNeutralHandler(handler);

            ShowDialog(dialogObject);
        }

        public void ShowMenuDialog()
        {
            // Toggle: when the container hides an open MenuDialog the call ends there, so a second
            // press closes the menu instead of stacking another. The log prints whether a menu was
            // opened.
            if (_dialogContainer.HideDialogOfType(typeof(MenuDialog)))
            {
                Debug.Log("[SceneDialogs] ShowMenuDialog : " + false);
                return;
            }
            Debug.Log("[SceneDialogs] ShowMenuDialog : " + true);
            GameObject dialogObject = Instantiate(_menuDialogPrefab);
            dialogObject.GetComponent<Dialog>().SetConflicting(true);
            ShowDialog(dialogObject);
        }

        public void ShowStatsDialog(Dialog.OnDialogHidden onDialogHidden)
        {
        	// A second call closes an open stats dialog instead of opening one, and the
        	// onDialogHidden given on that call is not used.
        	if (_dialogContainer.HideDialogOfType(typeof(PlayerStatsDialog)))
        	{
        		return;
        	}

            GameObject dialogObject = Instantiate(_statsDialogPrefab);
            dialogObject.GetComponent<Dialog>()
                .SetConflicting(true)
                .AddHiddenDelegate(onDialogHidden);
            ShowDialog(dialogObject);

            FindObjectOfType<PanelScript>().GetComponent<RectTransform>().SetAsLastSibling();
        }

        /// <summary>
        /// No toggle and not conflicting: each call adds another instance and leaves the panel
        /// where it is.
        /// </summary>
        public void ShowPlayerViewDialog(Dialog.OnDialogHidden onDialogHidden = null)
        {
            Debug.Log("[SceneDialogs] ShowPlayerViewDialog : ");

            GameObject dialogObject = Instantiate(_playerViewDialogPrefab);
            dialogObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);

            ShowDialog(dialogObject);
        }

        public void ShowNewLevelDialog()
        {
            GameObject dialogObject = Instantiate(_levelUpDialogPrefab);
            ShowDialog(dialogObject);
        }

        /// <summary>
        /// The hidden delegate lets callers such as RoomScene continue once the player closes the
        /// type choice.
        /// </summary>
        public void ShowProgrammTypeDialog(Dialog.OnDialogHidden onDialogHidden)
        {
            GameObject dialogObject = Instantiate(_programmTypeDialogPrefab);
            dialogObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);
            ShowDialog(dialogObject);
        }

        /// <summary>
        /// Both App dialogs get their App before ShowDialog, so it is already set when the
        /// container shows them.
        /// </summary>
        public void ShowAppCompleteDialog(Dialog.OnDialogHidden onDialogHidden, App app)
        {
            GameObject dialogObject = Instantiate(_appCompleteDialogPrefab);
            dialogObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);
            dialogObject.GetComponent<AppCompleteDialog>().App = app;
            ShowDialog(dialogObject);
        }

        public void ShowAppAuctionDialog(Dialog.OnDialogHidden onDialogHidden, App app)
        {
            GameObject dialogObject = Instantiate(_appAuctionDialogPrefab);
            dialogObject.GetComponent<Dialog>().AddHiddenDelegate(onDialogHidden);
            dialogObject.GetComponent<AppAuctionDialog>().App = app;
            ShowDialog(dialogObject);
        }

        public void ShowPurchaseItemsDialog<T>(PurchaseItemView.SceneType viewSceneType,
                                                    PurchaseItemView.ItemsType viewItemsType,
                                                    IEnumerable<T> itemDatas, Dialog.OnDialogHidden onDialogHidden)
            where T : PurchaseItem
        {
            // Toggle per item type: an open list for viewItemsType is hidden, and the call returns
            // without opening another.
            if (_dialogContainer.HidePurchaseItemsListDialogs(viewItemsType))
            {
                return;
            }

            GameObject dialogObject = Instantiate(_purchasesListDialogPrefab);
            PurchaseItemsListDialog dialog = dialogObject.GetComponent<PurchaseItemsListDialog>();

            dialog.SceneType = viewSceneType;
            dialog.ItemsType = viewItemsType;
            // Cast upcasts each T, and the new List enumerates itemDatas once, here. Items added
            // to or removed from the source afterward do not reach the dialog, and a null
            // itemDatas throws ArgumentNullException.
            dialog.PurchaseItems = new List<PurchaseItem>(itemDatas.Cast<PurchaseItem>());

            dialog.SetConflicting(true)
                .AddHiddenDelegate(onDialogHidden);
            ShowDialog(dialogObject);
        }

        public void ShowPremPurchaseItemsDialog(Dialog.OnDialogHidden onDialogHidden)
        {
            // Same toggle pattern as the menu, for the premium list.
            if (_dialogContainer.HideDialogOfType(typeof(PremPurchaseItemsListDialog)))
            {
                return;
            }

            GameObject dialogObject = Instantiate(_premPurchasesListDialogPrefab);
            Dialog dialog = dialogObject.GetComponent<Dialog>();

            dialog.SetConflicting(true)
                .AddHiddenDelegate(onDialogHidden);
            ShowDialog(dialogObject);
        }

        /// <summary>
        /// The bank dialogs take no arguments or handlers, have no toggle, and open a new instance
        /// on each call.
        /// </summary>
        public void ShowBankTaxDialog()
        {
            GameObject dialogObject = Instantiate(_bankTaxDialogPrefab);
            ShowDialog(dialogObject);
        }

        public void ShowBankWithdrawDialog()
        {
            GameObject dialogObject = Instantiate(_bankWithdrawDialogPrefab);
            ShowDialog(dialogObject);
        }

        public void ShowBankInfoDialog()
        {
            GameObject dialogObject = Instantiate(_bankInfoDialogPrefab);
            ShowDialog(dialogObject);
        }

        public void ShowBankDepositTypeDialog()
        {
            GameObject dialogObject = Instantiate(_bankDepositTypeDialogPrefab);
            ShowDialog(dialogObject);
        }

        public void ShowBankDepositDialog()
        {
            GameObject dialogObject = Instantiate(_bankDepositDialogPrefab);
            ShowDialog(dialogObject);
        }

        //====================
        //  OFFICE
        //====================

        public void ShowWorkplacesDialog()
        {
            GameObject dialogObject = Instantiate(_workplacesDialogPrefab);
            ShowDialog(dialogObject);
        }

        /// <summary>
        /// workplace is optional; when it is null, NewOrdersListDialog keeps the Workplace its
        /// prefab has. OfficeScene calls this only with a non-null workplace.
        /// </summary>
        public void ShowNewOrdersDialog(Workplace workplace = null)
        {
            GameObject dialogObject = Instantiate(_newOrdersDialogPrefab);
            if (workplace != null)
            {
                var dialog = dialogObject.GetComponent<NewOrdersListDialog>();
                dialog.Workplace = workplace;
            }
            ShowDialog(dialogObject);
        }

        //====================
        //  CONFERENCE
        //====================

        public void ShowConfCompetitionListDialog(List<ConfCompetition> confCompetitions)
        {
            GameObject dialogObject = Instantiate(_confCompetitionListDialog);
            var dialog = dialogObject.GetComponent<ConfCompetitionListDialog>();
            dialog.ConfCompetitions = confCompetitions;
            ShowDialog(dialogObject);
        }

        public void ShowCompetitionDialog(ConfCompetition confCompetition,
            [NotNull] Competition.ResultHandler resultHandler, Dialog.OnDialogHidden dialogHidden = null)
        {
            GameObject dialogObject = Instantiate(_competitionDialogPrefab);
            var dialog = dialogObject.GetComponent<Competition>();
            dialog.ConfCompetition = confCompetition;
            // resultHandler subscribes to CompetitionEnded on this new instance only. The hidden
            // delegate is added only when one is supplied, unlike the earlier methods that pass
            // theirs on even when it is null.
            dialog.CompetitionEnded += resultHandler;
            if (dialogHidden != null)
            {
                dialog.AddHiddenDelegate(dialogHidden);
            }
            ShowDialog(dialogObject);
        }

        public void ShowListenConfDialog(ConfCompetition confCompetition,
            [NotNull] ConferenceListenDialog.ResultHandler resultHandler, Dialog.OnDialogHidden dialogHidden = null)
        {
            GameObject dialogObject = Instantiate(_listenConfDialogPrefab);
            var dialog = dialogObject.GetComponent<ConferenceListenDialog>();
            dialog.ConfCompetition = confCompetition;
            // Same setup as ShowCompetitionDialog, with ConferenceEnded as the result event.
            dialog.ConferenceEnded += resultHandler;
            if (dialogHidden != null)
            {
                dialog.AddHiddenDelegate(dialogHidden);
            }
            ShowDialog(dialogObject);
        }

        public void ShowTalkConfDialog(ConfCompetition confCompetition,
            [NotNull] ConferenceTalkDialog.ResultHandler resultHandler, Dialog.OnDialogHidden dialogHidden = null)
        {
            GameObject dialogObject = Instantiate(_talkConfDialogPrefab);
            var dialog = dialogObject.GetComponent<ConferenceTalkDialog>();
            dialog.ConfCompetition = confCompetition;
            dialog.ConferenceEnded += resultHandler;
            if (dialogHidden != null)
            {
                dialog.AddHiddenDelegate(dialogHidden);
            }
            ShowDialog(dialogObject);
        }

        public void ShowWinDialog(ConfCompetition confCompetition)
        {
            GameObject dialogObject = Instantiate(_winDialogPrefab);
            dialogObject.GetComponent<WinDialog>().ConfCompetition = confCompetition;
            ShowDialog(dialogObject);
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
            // Example: cash 0 uses the normal texts and cash -1 the less-zero ones. global::
            // selects the top-level Helpers namespace, because from this namespace
            // net.branovia.developer.Helpers would be found first.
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
            // A toast is a one-button dialog with an empty title key and no handler, so it stays
            // open until it is closed like any other dialog.
            ShowOneButtonDialog(string.Empty, textKey, null);
        }

        public void ShowToast(string textKey, params object[] objects)
        {
            // A call with only a string picks the overload above, because C# prefers it to this
            // params form. Here objects become the message's format arguments.
            ShowOneButtonDialog(string.Empty, new object[0], textKey, objects, null);
        }

        //================================
        //=============ROOM===============
        //================================

        public void ShowPcDialog()
        {
            // Toggle: an open PcCoderDialog is hidden and the call returns, so a RoomScene call
            // made while it is open closes it.
            if (_dialogContainer.HideDialogOfType(typeof(PcCoderDialog)))
            {
                return;
            }
            GameObject dialogObject = Instantiate(_pcDialogPrefab);
            dialogObject.GetComponent<Dialog>().SetConflicting(true);
            ShowDialog(dialogObject);
        }

        //=========================================
        //--------------OTHER----------------------
        //=========================================

        public void ShowProgress()
        {
            // A call while an overlay exists does nothing, so repeated calls share one overlay and
            // a single HideProgress removes it.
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
                // Deactivating first hides it this frame, because Destroy takes effect only at the
                // end of the frame. Clearing the field lets the next ShowProgress create a fresh
                // overlay.
                _progressLayout.SetActive(false);
                Destroy(_progressLayout);
                _progressLayout = null;
            }
        }
    }
}
