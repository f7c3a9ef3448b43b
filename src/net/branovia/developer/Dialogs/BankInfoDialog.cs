using net.branovia.developer.Utils;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// The bank account: its balance, with the interest due added first, and the monthly rate.
    /// </summary>
    public class BankInfoDialog : Dialog
    {
        [SerializeField]
        private Text _accountText;

        [SerializeField]
        private Button _closeButton;

        protected override void Start()
        {
            base.Start();
            _closeButton.onClick.AddListener(Hide);
            _accountText.text = DepositUtils.AddDepositPercents(false) + "$";
        }
    }
}
