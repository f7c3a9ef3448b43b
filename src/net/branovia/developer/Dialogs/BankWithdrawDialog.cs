/*
 * Moves money from the bank account into cash, bounded by the bank balance instead of by cash.
 * Start shows the balances, preloads the whole bank balance as the amount, and shows the bank help
 * through a HelpScene ancestor. Less and More adjust the amount in 5% steps. Withdraw applies the
 * transfer, reports the amount to TaxUtils, spends energy, broadcasts the change and closes.
 */
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Utils;
using Helpers;
using UnityEngine;
using UnityEngine.UI;
using net.branovia.developer.Helpers;
using net.branovia.developer.Scene;
using net.branovia.developer.Model;

namespace net.branovia.developer.Dialogs {
	public class BankWithdrawDialog : Dialog {

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private Text _accountText;

		[SerializeField]
		private Text _valueText;
		
		[SerializeField]
		private Text _cashText;

		[SerializeField]
		private Button _lessButton;

		[SerializeField]
		private Button _moreButton;

		[SerializeField]
		private Button _withdrawButton;


		private long _value;

		protected override void Start() {
			base.Start();

			_closeButton.onClick.AddListener(Hide);

			_accountText.text = PlayerStateContainer.GetBankMoney() + "$";

			_valueText.text = "0$";
			// The cash label is optional in the layout, and without it that label is simply not
			// filled.
			if (_cashText != null) {
				_cashText.text = PlayerStateContainer.GetCashMoney() + "$";
			}

			_lessButton.onClick.AddListener(Less);
			_moreButton.onClick.AddListener(More);
			_withdrawButton.onClick.AddListener(Withdraw);

			long bankMoney = PlayerStateContainer.GetBankMoney();
			// The bounds are 0 and the balance (or 0 if it is negative), so a balance of 300
			// preloads 300 and a negative balance preloads 0.
			_value = MathUtils.Clamp(bankMoney, 0, bankMoney > 0 ? bankMoney : 0);
			_valueText.text = _value + "$";
			
			GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_40_BANK_ACCOUNT_OPEN, null);
		}

		private void Less() {
			// The step is 5% of the bank balance, truncated and raised to 1 when it comes to 0. A
			// balance of 19 gives 0.95, which truncates to 0 and becomes 1.
			long deltaValue5 = (long)(PlayerStateContainer.GetBankMoney() * 0.05f);
			if (deltaValue5 == 0) deltaValue5 = 1;

			long bankMoney = PlayerStateContainer.GetBankMoney();
			_value = MathUtils.Clamp(_value - deltaValue5, 0, bankMoney > 0 ? bankMoney : 0);
			_valueText.text = _value + "$";
		}

		private void More() {
			long deltaValue5 = (long)(PlayerStateContainer.GetBankMoney() * 0.05f);
			if (deltaValue5 == 0) deltaValue5 = 1;

			long bankMoney = PlayerStateContainer.GetBankMoney();
			_value = MathUtils.Clamp(_value + deltaValue5, 0, bankMoney > 0 ? bankMoney : 0);
			_valueText.text = _value + "$";
		}

		private void Withdraw() {
			long bankMoney = PlayerStateContainer.GetBankMoney();

			_value = MathUtils.Clamp(_value, 0, bankMoney > 0 ? bankMoney : 0);
			PlayerStateContainer.AddBankMoney(-_value);
			PlayerStateContainer.AddCashMoney(_value);
			// Unlike a deposit, the withdrawn amount is reported to TaxUtils.OnEarnMoney.
			TaxUtils.OnEarnMoney(_value);
			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);

			Messenger.Broadcast("PLAYER_STATE_CHANGED");

			SoundPlayer.Instance.PlaySound("money_up", 1f);

			Hide();
		}
	}
}
