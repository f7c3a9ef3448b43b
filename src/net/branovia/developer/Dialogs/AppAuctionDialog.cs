/*
 * Runs a timed auction for a finished app. Setting App computes a fixed base price part, a ceiling
 * for a random part and its step size. Pressing run starts the countdown in Update and a coroutine
 * that raises the random part every half second. When the timer reaches zero the run button
 * returns as a sell button, and pressing it credits the final price plus any premium bonus and
 * closes the dialog. RunAuctionOrSell reads _active and _completed together as the dialog's state.
 */
using System;
using System.Collections;
using Helpers;
using Model;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace net.branovia.developer.Dialogs
{
	public class AppAuctionDialog : Dialog
	{
		/// <summary>
		/// Seconds and hundredths, so 12.345 s left shows as "12.34".
		/// </summary>
		private const string TimerFormat = "{0:00}.{1:00}";
		private const float Duration = 30;
		private const float UpdateInterval = 0.5f;
		[SerializeField]
		private Button _closeButton;
		[SerializeField]
		private Text _appNameText;
		[SerializeField]
		private GameObject _downButton;
		[SerializeField]
		private GameObject _upButton;
		[SerializeField]
		private Button _runButton;
		[SerializeField]
		private Text _timeText;
		[SerializeField]
		private Text _priceText;
		[SerializeField]
		private Text _premBonusText;
		[SerializeField]
		private LocalizedText _sellStateText;
		private bool _completed = false;
		private bool _active;
		private float _timer;
		private long _basePricePart;
		private long _maxRandomPricePart;
		private long _randomShift;
		private long _currentRandomPricePart;
		private App _app;
		public App App
		{
			get { return _app; }
			set
			{
				_app = value;
				// Every assignment recomputes the price parts and labels. App must therefore be
				// set before the auction runs, and the serialized text fields must already be in
				// place.
				UpdateApp();
			}
		}

		protected override void Start()
		{
			base.Start();
			_closeButton.onClick.AddListener(Hide);
			_runButton.onClick.AddListener(RunAuctionOrSell);
			_downButton.gameObject.SetActive(false);
			_upButton.gameObject.SetActive(false);
			_premBonusText.gameObject.SetActive(false);
			// Closing this tutorial step presses run on the player's behalf.
			GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_16_ROOM_PRESS_START_AUCTION, (help) => { RunAuctionOrSell(); });
		}

		private void UpdateApp()
		{
			_appNameText.text = _app.Name;
			_timeText.text = string.Format(TimerFormat, Duration, 0);
			long appPrice = ProgrammUtils.GetAppPrice(_app);
			// For a price of 1000, the base part is 100 and the random part can grow up to 2000.
			_basePricePart = (long)(appPrice * 0.1f);
			_maxRandomPricePart = (long)(appPrice * 2f);
			_currentRandomPricePart = 0;
			// Duration * 2 is the number of half-second ticks in 30 s. For 1000 the step is 2000 /
			// 60 = 33 after truncation, while a price of 10 gives 0, which is raised to 1.
			_randomShift = Math.Max((long)(_maxRandomPricePart / (Duration * 2)), 1);
			_priceText.text = _basePricePart + _currentRandomPricePart + "$";
			Debug.Log(string.Format("[AppAuctionDialog] UpdateApp : ap={0}; bpp={1}; mrpp={2}; crpp={3}; rs={4}", appPrice, _basePricePart, _maxRandomPricePart, _currentRandomPricePart, _randomShift));
		}

		private void RunAuctionOrSell()
		{
			// Idle starts the auction, and a finished auction sells and closes. A call while the
			// auction is running does nothing, including help callbacks that arrive mid-auction.
			if (!_active && !_completed)
			{
				RunAuction();
			}
			else if (!_active && _completed)
			{
				SellApp();
				Hide();
			}
		}
		private void RunAuction()
		{
			_active = true;
			_timer = Duration;
			// Until the completion help has been shown, the auction lasts 10 s instead of 30.
			if (!HelpUtils.IsHelpShown(HelpType.HELP_17_ROOM_PRESS_AUCTION_COMPLETE))
			{
				_timer = 10f;
			}
			StartCoroutine(UpdatePrice());
			_closeButton.gameObject.SetActive(false);
			_runButton.gameObject.SetActive(false);
			// Starting costs energy and SellApp charges it again, so an auction sale costs two
			// actions against one for an instant sale.
			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
			Messenger.Broadcast("PLAYER_STATE_CHANGED");
		}
		private void OnAuctionCompleted()
		{
			_runButton.gameObject.SetActive(true);
			_sellStateText.SetText("app_auction_dialog_sell");
			_upButton.gameObject.SetActive(false);
			_downButton.gameObject.SetActive(false);
			if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Vip))
			{
				_premBonusText.gameObject.SetActive(true);
				_premBonusText.text = "+" + PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Vip, _basePricePart + _currentRandomPricePart) + "$";
			}
			else if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Prem))
			{
				_premBonusText.gameObject.SetActive(true);
				_premBonusText.text = "+" + PremPurchaseUtils.GetBonusForMoney(PremPurchaseType.Prem, _basePricePart + _currentRandomPricePart) + "$";
			}
			// By the time this help closes the state is completed, so the callback sells at once
			// and then shows the next tutorial step.
			GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_17_ROOM_PRESS_AUCTION_COMPLETE, (help) =>
		    {
			    RunAuctionOrSell();
			    GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_18_ROOM_WRITE_GAME, null);
		    });
		}

		private void SellApp()
		{
			// The bonus is computed on the auction price, but tax below is reported on the price
			// without it.
			_app.SellPrice = _basePricePart + _currentRandomPricePart;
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
			TaxUtils.OnEarnMoney(_basePricePart + _currentRandomPricePart);
			PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
			Messenger.Broadcast("PLAYER_STATE_CHANGED");
			_closeButton.gameObject.SetActive(true);
			SoundPlayer.Instance.PlaySound("money_up", 1f);
			ServicesHelper.Instance.SendAchiev("YOUR_ACHIEVEMENT_ID");
		}


		private void Update()
		{
			if (_active && !_completed)
			{
				// Clamping at 0 makes the equality test below exact. Setting _active to false
				// there also ends the UpdatePrice loop on its next pass.
				_timer = Math.Max(0, _timer - Time.deltaTime);
				_timeText.text = string.Format(TimerFormat, (int)_timer, (int)(_timer % 1 * 100));
				if (_timer == 0)
				{
					_completed = true;
					_active = false;
					OnAuctionCompleted();
				}
			}
		}

		private IEnumerator UpdatePrice()
		{
			while (_active)
			{
				// Each tick adds a whole number from 0 to _randomShift and clamps the total to
				// 0.._maxRandomPricePart. The up arrow shows only when the tick added something.
				long random = MathUtils.RoundToLong(Random.Range(0f, _randomShift));
				_currentRandomPricePart = MathUtils.Clamp(_currentRandomPricePart + random, 0, _maxRandomPricePart);
				_priceText.text = _basePricePart + _currentRandomPricePart + "$";
				_upButton.gameObject.SetActive(random > 0);
				_downButton.gameObject.SetActive(random < 0);
				yield return new WaitForSeconds(UpdateInterval);
			}
		}
	}
}
