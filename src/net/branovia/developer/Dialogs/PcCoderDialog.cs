/*
 * Loads the current program and ties keyboard presses and auto clicks to TypeProgramm. That method
 * adds the coding speed to the progress and saves it, prints characters, and spends energy, food
 * and health. Each step broadcasts the state change and redraws the bar. Reaching the size calls
 * OnProgrammCompleted, which passes false to the clicker. An App then goes to the app-complete
 * dialog, and a Game is marked published with the game date. OnDestroy undoes the video listener
 * that Start registered on the CommonScene.
 */
using System.Globalization;
using Helpers;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Scene;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// The PC at work on the current program. Each keyboard press, and each click of the auto
    /// clicker a watched video turns on, writes code and wears the player out. A finished app goes
    /// on sale; a finished game is published and starts earning.
    /// </summary>
    public class PcCoderDialog : Dialog
    {
        /// <summary>
        /// This is only how many characters the view prints per press. Progress grows by
        /// ProgrammUtils.GetCodingSpeed instead.
        /// </summary>
        private const int CharsPerClick = 20;
        /// <summary>
        /// These are food and health spent per press. The energy cost lives in Constants.
        /// </summary>
        private const long FoodPerClick = 5;
        private const long HealthPerClick = 5;

        [SerializeField]
        private PcCoderScript _coderScript;

        [SerializeField]
        private AutoClicker _autoClicker;

        [SerializeField]
        private ProgressBar _progressBar;

        [SerializeField]
        private Text _nameText;

        [SerializeField]
        private Button _videoButton;

        [SerializeField]
        private Button _closeButton;

        private Programm _programm;

        private CommonScene _commonScene;

        protected override void Start()
        {
            base.Start();
            _programm = ProgrammUtils.GetCurentProgramm();
            _commonScene = GetComponentInParent<CommonScene>();
            _closeButton.onClick.AddListener(Hide);
            _videoButton.onClick.AddListener(_commonScene.PlayVideo);
            _commonScene.AddVideoListener(_autoClicker.OnVideoShown);
            _coderScript.OnKeyboardClicked += TypeProgramm;
            _autoClicker.OnClicked += OnAutoClicked;
            _autoClicker.UpdateState(true);
            _nameText.text = _programm.Name;
            UpdateProgress();
            // An app finished earlier and not yet sold goes straight on to its sale.
            if (_programm.Progress >= _programm.GetSize())
            {
                OnProgrammCompleted();
                return;
            }
            GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_09_ROOM_APP_PROGRESS, null);
        }

        /// <summary>
        /// _commonScene is still null if the dialog is destroyed before Start ran, and then there
        /// is no listener to remove.
        /// </summary>
        private void OnDestroy()
        {
            if (_commonScene != null)
            {
                _commonScene.RemoveVideoListener(_autoClicker.OnVideoShown);
            }
        }

        private void TypeProgramm()
        {
            // Once the checked progress reaches the size, further presses change nothing.
            if (_programm.GetCheckedProgress() >= _programm.GetSize())
            {
                return;
            }
            _programm.AppendProgress(ProgrammUtils.GetCodingSpeed());
            // It is saved on every press, so progress is kept when the dialog closes midway.
            DataHelper.Instance.SaveProgramm(_programm);
            _coderScript.PrintChars(CharsPerClick);
            PlayerStateContainer.AddEnergy(-Constants.EnergyPerProgrammClick);
            PlayerStateContainer.AddFood(-FoodPerClick);
            PlayerStateContainer.AddHealth(-HealthPerClick);
            Messenger.Broadcast(Constants.MessagePlayerStateChanged);
            UpdateProgress();
            // This is checked after the redraw, so the bar already shows full when completion
            // runs.
            if (_programm.Progress >= _programm.GetSize())
            {
                OnProgrammCompleted();
            }
        }

        /// <summary>
        /// The video's time runs out while the dialog is open too: the clicker hides then and
        /// writes no more.
        /// </summary>
        private void OnAutoClicked()
        {
            _autoClicker.UpdateState(true);
            if (_autoClicker.Active)
            {
                TypeProgramm();
            }
        }

        private void UpdateProgress()
        {
            _progressBar.SetProgress(_programm.Progress, _programm.GetSize(), false);
            _coderScript.SetCompleted(_programm.Progress >= _programm.GetSize());
        }

        private void OnProgrammCompleted()
        {
            _autoClicker.UpdateState(false);
            if (_programm is App)
            {
                // An app is not sold here. This dialog closes and the app-complete dialog takes
                // over.
                Hide();
                FindObjectOfType<SceneDialogs>().ShowAppCompleteDialog(null, (App) _programm);
                return;
            }
            // Any program that is not an App is cast to Game.
            Game game = (Game) _programm;
            game.Published = 1;
            // The date comes from game time, not the device clock. The invariant culture keeps the
            // yyyy-MM-dd text free of the device's locale.
            game.Date = TimeUtils.GetGameDateTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            DataHelper.Instance.SaveGame(game);
            UpgradeScene upgradeScene = GetComponentInParent<UpgradeScene>();
            // The help's close handler is OnHelpClosed of a parent UpgradeScene when there is one,
            // else null. This dialog stays open after a game is published.
            GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_20_ROOM_GAME_PUBLISHED,
                upgradeScene != null ? upgradeScene.OnHelpClosed : (HelpView.HelpCloseHandler) null);
        }
    }
}
