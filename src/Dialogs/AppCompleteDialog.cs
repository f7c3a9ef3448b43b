/*
 * Shows the result of finishing an app and offers an instant sale or an auction. Start fills both
 * messages from the app's price and wires the buttons. The instant sale credits money and
 * experience, reports tax and marks the app sold. The auction path passes the app to the auction
 * dialog and closes this one. App must be set before Start, since every price lookup reads it.
 */
using System.Linq;
using Helpers;
using Model;
using net.branovia.developer;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Dialogs
{
	public class AppCompleteDialog : Dialog
	{
		[SerializeField]
		private LocalizedText _simpleSellMessage;
		[SerializeField]
		private LocalizedText _auctionSellMessage;
		[SerializeField]
		private Button _sellButton;
		[SerializeField]
		private Button _auctionButton;
		private App _app;
		public App App
		{
			get { return _app; }
			set { _app = value; }
		}

		protected override void Start()
		{
			base.Start();
			long appPrice = ProgrammUtils.GetAppPrice(_app);
			string priceText = appPrice.ToString() + "$";
			// The bonus shown matches what SimpleSellApp adds: VIP is checked first, so at most
			// one bonus applies.
			if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip))
			{
				priceText += " (+" + PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Vip, appPrice) + "$)";
			}
			else if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem))
			{
				priceText += " (+" + PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Prem, appPrice) + "$)";
			}
			_simpleSellMessage.SetText("app_complete_sell_now_description", priceText);
			// The auction text quotes a truncated tenth of the price, so a price of 1000 gives
			// 100, the same base part the auction dialog computes.
			_auctionSellMessage.SetText("app_complete_auction_description", (long)(appPrice * 0.1f));
			_sellButton.onClick.AddListener(SimpleSellApp);
			_auctionButton.onClick.AddListener(SellAppAution);
			ShowHelp();
		}

		private void SimpleSellApp()
		{
			long appPrice = ProgrammUtils.GetAppPrice(_app);
			_app.SellPrice = appPrice;
			if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip))
			{
				_app.SellPrice += PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Vip, _app.SellPrice);
			}
			else if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem))
			{
				_app.SellPrice += PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Prem, _app.SellPrice);
			}
			_app.Sold = 1;
			DataHelper.Instance.SaveApp(_app);
			PlayerStateContainer.AddExp(ProgrammUtils.GetProgrammExp(_app));
			PlayerStateContainer.AddCashMoney(_app.SellPrice);
			// Tax is reported on the price before the premium bonus is added.
			TaxUtils.OnEarnMoney(appPrice);
			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
			Messenger.Broadcast("PLAYER_STATE_CHANGED");
			SoundPlayer.Instance.PlaySound("money_up", 1f);
			ServicesHelper.Instance.SendAchiev("YOUR_ACHIEVEMENT_ID");
			Hide();
		}
		private void SellAppAution()
		{
			FindObjectOfType<SceneDialogs>().ShowAppAuctionDialog(null, _app);
			Hide();
		}


		// HELP

		public void ShowHelp()
		{
			HelpScene helpScene = GetComponentInParent<HelpScene>();
			// FirstOrDefault stops at the first type whose ShowHelp call returns true, so this
			// starts at most one of the three steps. Later steps arrive through NextType in
			// OnHelpClosed.
			new[]
			{
				HelpType.HELP_13_ROOM_SIMPLE_SELL_APP,
				HelpType.HELP_14_ROOM_AUCTIONS_SELL_APP,
				HelpType.HELP_15_ROOM_PRESS_SELL_AUCTION
			}.FirstOrDefault((type) => helpScene.ShowHelp(type, OnHelpClosed));
		}

		public void OnHelpClosed(Help help)
		{
			switch (help.Type)
			{
				// Closing the step that points at the auction button acts as pressing that button.
				case HelpType.HELP_15_ROOM_PRESS_SELL_AUCTION:
					SellAppAution();
					break;
			}
			if (help.NextType != HelpType.NONE)
			{
				GetComponentInParent<HelpScene>().ShowHelp(help.NextType, OnHelpClosed);
			}
		}
	}
}
