/*
 * Moves cash into the bank account by an amount the player adjusts in 5% steps. Start shows the
 * balance and preloads all the cash as the amount. Less and More nudge that amount. CompleteAction
 * transfers it, spends energy, broadcasts the state change and closes.
 */
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Utils;
using Helpers;
using UnityEngine;
using UnityEngine.UI;
using System;
using net.branovia.developer.Helpers;

namespace net.branovia.developer.Dialogs {

	public class BankDepositDialog : Dialog {

		[SerializeField]
		private Button _closeButton;

		[SerializeField]
		private Text _accountText;

		[SerializeField]
		private Text _valueText;

		[SerializeField]
		private Button _lessButton;

		[SerializeField]
		private Button _moreButton;

		[SerializeField]
		private Button _completeButton;



		private Type _type;
		private long _value;
		
		


		protected override void Start() {
			base.Start();

			DepositUtils.AddDepositPercents(false);

			_closeButton.onClick.AddListener(Hide);

			_accountText.text = PlayerStateContainer.GetBankMoney() + "$";

			// If the cash balance is negative, the amount starts at 0.
			_value = Math.Max(PlayerStateContainer.GetCashMoney(), 0);
			_valueText.text = _value + "$";

			_lessButton.onClick.AddListener(Less);
			_moreButton.onClick.AddListener(More);
			_completeButton.onClick.AddListener(CompleteAction);

			DepositUtils.AddDepositPercents(false);
		}

		private void Less() {
			long cashMoney = PlayerStateContainer.GetCashMoney();
			// The step is 5% of current cash, truncated. Cash of 1000 gives 50. Cash of 10 gives
			// 0.5, which truncates to 0 and is raised to 1 so the buttons still move the amount.
			long deltaValue5 = (long)(cashMoney * 0.05f);
			if (deltaValue5 == 0) deltaValue5 = 1;

			_value = MathUtils.Clamp(_value - deltaValue5, 0, cashMoney > 0 ? cashMoney : 0);
			_valueText.text = _value + "$";
		}

		private void More() {
			long cashMoney = PlayerStateContainer.GetCashMoney();

			long deltaValue5 = (long)(cashMoney * 0.05f);
			if (deltaValue5 == 0) deltaValue5 = 1;
			
			_value = MathUtils.Clamp(_value + deltaValue5, 0, cashMoney > 0 ? cashMoney : 0);
			_valueText.text = _value + "$";
		}

		private void CompleteAction() {
			long cashMoney = PlayerStateContainer.GetCashMoney();

			// The amount is bounded again by the cash read now, between 0 and the cash (or 0 if
			// cash is negative). Then the bank is credited and the cash debited by that same
			// amount.
			_value = MathUtils.Clamp(_value, 0, cashMoney > 0 ? cashMoney : 0);
			PlayerStateContainer.AddBankMoney(_value);
			PlayerStateContainer.AddCashMoney(-_value);
			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);

			Messenger.Broadcast("PLAYER_STATE_CHANGED");

			SoundPlayer.Instance.PlaySound("money_up", 1f);

			Hide();
		}

	}
}
