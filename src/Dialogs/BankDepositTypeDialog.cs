/*
 * Offers a choice between withdrawing from and topping up the bank account: each choice asks the
 * scene's SceneDialogs to open the matching dialog, then hides this one.
 */
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using net.branovia.developer.Scene;

namespace Dialogs {

	public class BankDepositTypeDialog : Dialog {

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private Button _withdrawButton;

		[SerializeField]
		private Button _topUpButton;


		protected override void Start() {
			base.Start();

			// Closing only hides this dialog and opens nothing else.
			_closeButton.onClick.AddListener(Hide);
			_withdrawButton.onClick.AddListener(() => {
				FindObjectOfType<SceneDialogs>().ShowBankWithdrawDialog();
				Hide();

			});
			_topUpButton.onClick.AddListener(() => {
				FindObjectOfType<SceneDialogs>().ShowBankDepositDialog();
				Hide();
			});
		}

	}
}
