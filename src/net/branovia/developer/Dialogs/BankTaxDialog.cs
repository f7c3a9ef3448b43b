/*
 * Shows the tax that TaxUtils reports and pays it from cash on request. Start wires the buttons,
 * fills the text and asks the parent HelpScene for the tax help. PayTax checks the cash first.
 * When there is too little, it opens the no-money dialog and leaves this one open. Otherwise it
 * pays, tells listeners, plays a sound and closes.
 */
using Helpers;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// The tax due on what the player earned, paid from cash.
    /// </summary>
    public class BankTaxDialog : Dialog
    {
        [SerializeField]
        private Text _taxText;

        [SerializeField]
        private Button _payButton;

        [SerializeField]
        private Button _closeButton;

        protected override void Start()
        {
            base.Start();
            _closeButton.onClick.AddListener(Hide);
            _payButton.onClick.AddListener(PayTax);
            _taxText.text = TaxUtils.GetTax() + "$";
            GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_42_TAX_OPENED, null);
        }

        private void PayTax()
        {
            // The tax is asked for again here, not read back from the text.
            if (PlayerStateContainer.GetCashMoney() < TaxUtils.GetTax())
            {
                FindObjectOfType<SceneDialogs>().ShowNoEnoughMoneyDialog();
                return;
            }
            TaxUtils.PayTax();
            // This is sent after paying, so listeners read the cash already lowered.
            Messenger.Broadcast(Constants.MessagePlayerStateChanged);
            SoundPlayer.Instance.PlaySound("money_up", 1f);
            Hide();
        }
    }
}
