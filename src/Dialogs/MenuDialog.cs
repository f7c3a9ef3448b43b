/*
 * Runs the in-game settings menu. In Start it fits the dialog's position and scale to the screen
 * and the scene's PanelScript, sets the sound, music and gold toggles from their stored state, and
 * wires each Button field to a save, load, purchase, restore, reset, services or link action. A
 * repeating one-second tick redraws the date-and-time label in the culture from LocaleHelper,
 * which is read again on each LOCALE_CHANGED message. Purchase and restore callbacks set a flag
 * that makes Hide broadcast UPGRADES_CHANGED, and results are shown as toasts through
 * SceneDialogs.
 */
using net.branovia.developer.Dialogs;
using Helpers;
using Model;
using System;
using System.Globalization;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using net.branovia.developer.Utils;
using net.branovia.developer.Scene;
using Object = UnityEngine.Object;

namespace Dialogs {
  public class MenuDialog : Dialog {
    
    /// <summary>
    /// Day, full month name and year on the first line, then 24-hour hours and minutes on the
    /// second; month names follow _cultureInfo in UpdateTime.
    /// </summary>
    private const string TimeFormat = "dd MMMM yyyy\nHH:mm";
    [SerializeField]
    private Text _dateTimeText;
    [SerializeField]
    private ToggleImageButton _soundButton;
    [SerializeField]
    private ToggleImageButton _musicButton;
    [SerializeField]
    private LanguageSwitcher _languageButton;
    [SerializeField]
    private ToggleImageButton _goldItemButton;
    [SerializeField]
    private Button _loadButton;
    [SerializeField]
    private Button _saveButton;
    [SerializeField]
    private Button _restorePurchasesButton;
    [SerializeField]
    private Button _resetProgressButton;
    [SerializeField]
    private Button _buyPremButton;
    [SerializeField]
    private Button _premShopButton;
    [SerializeField]
    private Button _buyVipButton;
    [SerializeField]
    private Button _achievsButton;
    [SerializeField]
    private Button _servicesButton;
    [SerializeField]
    private Button _leaderboardsButton;
    [SerializeField]
    private Button _fbButton;
    [SerializeField]
    private Button _vkButton;
    
    /// <summary>
    /// Set by both the purchase and the restore callback, even when they report an error, and never
    /// cleared here, so once any purchase flow has finished every later Hide broadcasts
    /// UPGRADES_CHANGED.
    /// </summary>
    private bool _premPurchaseCompleted;

    private CultureInfo _cultureInfo;

    protected override void Start() {
      base.Start();
      const float screenHeight = 12.8f;
      const float defaultHeight = 9.6f;
      const float defaultPanelHeight = 2.815f;
      var panel = FindObjectOfType<PanelScript>();
      // Layout changes only when a PanelScript exists in the scene; otherwise the dialog keeps its
      // authored position and scale.
      if (panel != null) {
         var rectTransform = GetComponent<RectTransform>();
         var panelHeight = panel.GetComponent<RectTransform>().sizeDelta.y;
         // This reduces to 6.4 * Screen.height / Screen.width. For a 1920x1080 landscape screen it
         // is 3.6, and with a panel height of 2, scale = min((7.2 - 2) / 6.43, 1) ≈ 0.81 and y =
         // 3.6 - 2 - 2.815 * 0.81 ≈ -0.68. On tall portrait screens the result goes above 1, so
         // scale is capped at 1.
         var screenY = (defaultHeight * 0.5f) * (Screen.height * screenHeight) / (Screen.width * defaultHeight);
         var scale = Mathf.Min((screenY * 2 - panelHeight) / 6.43f, 1.0f);
         rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, screenY - panelHeight - defaultPanelHeight * scale);
         rectTransform.localScale = new Vector3(scale, scale, 1.0f);
      }
      // Each toggle gets its stored value before its handler is attached, so that first assignment
      // runs with no handler of this dialog subscribed.
      _soundButton.IsChecked = SoundPlayer.Instance.IsEnabled();
      _soundButton.CheckChanged += delegate(bool isChecked) {
        Debug.Log("[MenuDialog] _soundButton.CheckChanged : " + isChecked);
        SoundPlayer.Instance.SetEnabled(isChecked);
      };
      _musicButton.IsChecked = MusicPlayer.Instance.IsEnabled();
      _musicButton.CheckChanged += delegate(bool isChecked) {
        Debug.Log("[MenuDialog] _musicButton.CheckChanged : " + isChecked);
        MusicPlayer.Instance.SetEnabled(isChecked);
      };
      _goldItemButton.IsChecked = PremPurchaseUtils.IsGoldPcEnabled();
      // Changing the gold option stores it, re-checks the button's visibility and broadcasts
      // UPGRADES_CHANGED so listeners pick up the new setting.
      _goldItemButton.CheckChanged += delegate(bool isChecked) {
        Debug.Log("[MenuDialog] _goldItemButton.CheckChanged : " + isChecked);
        PremPurchaseUtils.SetGoldPcEnabled(isChecked);
        UpdateGoldButton();
        Messenger.Broadcast("UPGRADES_CHANGED");
      };
      UpdateGoldButton();
      _saveButton.onClick.AddListener(SaveGame);
      _loadButton.onClick.AddListener(LoadGame);
      _restorePurchasesButton.onClick.AddListener(RestorePurchases);
      _resetProgressButton.onClick.AddListener(ResetProgress);
      _buyPremButton.onClick.AddListener(delegate {
        MakePremPurchase(PremPurchaseType.Prem);
      });
      _premShopButton.onClick.AddListener(delegate {
        FindObjectOfType<CommonScene>().ShowPremPurchasesDialog();
      });
      _buyVipButton.onClick.AddListener(delegate {
        MakePremPurchase(PremPurchaseType.Vip);
      });
      _servicesButton.onClick.AddListener(delegate {
          // Signs in only when not yet signed in; pressing again while connected shows an
          // informational dialog instead.
          if (!ServicesHelper.Instance.IsSignedInServices()) {
            ServicesHelper.Instance.SignInServices(OnServicesActionCompleted);
          } else {
            FindObjectOfType<SceneDialogs>().ShowOneButtonDialog("services_error_title", "services_already_connected_message");
          }
      });
      _achievsButton.onClick.AddListener(delegate {
          ServicesHelper.Instance.ShowAchevs(OnServicesActionCompleted);
      });
      _leaderboardsButton.onClick.AddListener(delegate {
          ServicesHelper.Instance.ShowLeaderbord(OnServicesActionCompleted);
      });
      _fbButton.onClick.AddListener(delegate {
        Application.OpenURL("https://community.example/groups/developer-game/");
      });
      _vkButton.onClick.AddListener(delegate {
        Application.OpenURL("https://community.example/developer-game"); 
      });
      UpdateCultureInfo();
      // InvokeRepeating calls UpdateTime by its name string, at once and then every second, so
      // renaming that method stops the clock without a compile error; the culture is read just
      // before so the first tick already uses it.
      InvokeRepeating("UpdateTime", 0.0f, 1.0f);
      Messenger.AddListener("LOCALE_CHANGED", UpdateCultureInfo);
    }

    private void UpdateGoldButton() {
      // The gold toggle is shown only to owners of the Keyboard or Pc premium purchase and is
      // hidden when they have neither.
      if (PremPurchaseUtils.IsPurchased(PremPurchaseType.Keyboard) || PremPurchaseUtils.IsPurchased(PremPurchaseType.Pc)) {
        _goldItemButton.gameObject.SetActive(true);
      }
      else {
        _goldItemButton.gameObject.SetActive(false);
      }
    }

    public override void Hide() {
      if (_premPurchaseCompleted) {
        Messenger.Broadcast("UPGRADES_CHANGED");
      }
      base.Hide();
    }

    private void OnDestroy() {
      // Removes the LOCALE_CHANGED subscription made in Start so the messenger stops calling into
      // this destroyed dialog.
      Messenger.RemoveListener("LOCALE_CHANGED", UpdateCultureInfo);
    }

    private void UpdateCultureInfo() {
      _cultureInfo = LocaleHelper.GetCultureInfo();
    }

    private void UpdateTime() {
      _dateTimeText.text = TimeUtils.GetGameDateTime().ToString(TimeFormat, _cultureInfo);
    }

    private void ResetProgress() {
      // Nothing is reset until the player confirms; the whole reset runs inside the confirm
      // delegate.
      FindObjectOfType<SceneDialogs>().ShowTwoButtonsDialog("menu_reset_dialog_title", "menu_reset_dialog_message", delegate {
        DataHelper.Instance.Reset();
        // Written after Reset, so PlayerViewDialogShown is 1 in the wiped data rather than its
        // reset value.
        DataHelper.Instance.SetLong("PlayerViewDialogShown", 1L);
        // These three broadcasts let other views reload player state, appearance and upgrades from
        // the cleared data; the OfficeScene refresh follows only when this menu sits under one.
        Messenger.Broadcast("PLAYER_STATE_CHANGED");
        Messenger.Broadcast("PLAYER_VIEW_CHANGED");
        Messenger.Broadcast("UPGRADES_CHANGED");
        var officeScene = GetComponentInParent<OfficeScene>();
        if (officeScene != null) {
          officeScene.UpdatePurchasedState();
          officeScene.UpdateWorkplacesVisibility();
        }
      });
    }

    private void MakePremPurchase(PremPurchaseType type) {
      // Looks up the purchase definition for the type; OnPurchaseCompleted treats a null or empty
      // error string as success.
      PremPurchaseHelper.Instance.MakePurchase(PremPurchasesContainer.GetPremPurchase(type), OnPurchaseCompleted);
    }

    private void RestorePurchases() {
      PremPurchaseHelper.Instance.RestoreCompletedTransactions(OnPurchasesRestored);
    }

    public void OnPurchaseCompleted(string error) {
      _premPurchaseCompleted = true;
      if (string.IsNullOrEmpty(error)) {
        FindObjectOfType<SceneDialogs>().ShowToast("prem_shop_purchase_complete_message");
      } else {
        FindObjectOfType<SceneDialogs>().ShowToast("prem_shop_purchase_error_message", error);
      }
    }

    public void OnPurchasesRestored(string error) {
      _premPurchaseCompleted = true;
      if (string.IsNullOrEmpty(error)) {
        FindObjectOfType<SceneDialogs>().ShowToast("menu_purchases_restored_success");
        // Only a successful restore re-checks the gold button, since restored Keyboard or Pc
        // purchases can reveal it.
        UpdateGoldButton();
      } else {
        FindObjectOfType<SceneDialogs>().ShowToast("menu_purchases_restored_error", error);
      }
      FindObjectOfType<SceneDialogs>().HideProgress();
    }

    public void SaveGame() {
      // Progress is shown before the save call and hidden first in its callback, before the result
      // toast.
      FindObjectOfType<SceneDialogs>().ShowProgress();
      SavingHelper.Instance.SaveGame(delegate (bool success) {
        FindObjectOfType<SceneDialogs>().HideProgress();
        if (success) {
          FindObjectOfType<SceneDialogs>().ShowToast("save_game_success_message");
        } else {
          FindObjectOfType<SceneDialogs>().ShowToast("save_game_error_message");
        }
      });
    }

    public void LoadGame() {
      FindObjectOfType<SceneDialogs>().ShowProgress();
      SavingHelper.Instance.LoadGame(delegate(bool success) {
        FindObjectOfType<SceneDialogs>().HideProgress();
        if (success) {
          // On success the menu closes, and under an UpgradeScene the start help is shown again
          // before the toast; the gold button is then re-checked against the loaded data.
          Hide();
          var upgradeScene = GetComponentInParent<UpgradeScene>();
          if (upgradeScene != null) {
            upgradeScene.ShowStartHelp();
          }
          FindObjectOfType<SceneDialogs>().ShowToast("load_game_success_message");
          UpdateGoldButton();
        }
        else {
          FindObjectOfType<SceneDialogs>().ShowToast("load_game_error_message");
        }
      });
    }

    private void OnServicesActionCompleted(bool success) {
      // Successful services actions stay silent; only failures open an error dialog.
      if (!success) {
        FindObjectOfType<SceneDialogs>().ShowOneButtonDialog("services_error_title", "services_error_message");
      }
    }
  }
}
