using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.Scene;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// Starts a new program: the player names it and chooses an app or a game. Closing the dialog
    /// without a choice starts nothing.
    /// </summary>
    public class ProgrammTypeDialog : Dialog
    {
        [SerializeField]
        private InputField _nameInput;

        [SerializeField]
        private Button _appButton;

        [SerializeField]
        private Button _gameButton;

        [SerializeField]
        private Button _closeButton;

        private string _defaultName;

        protected override void Start()
        {
            base.Start();
            _defaultName = string.Format(TextHelper.GetText("programm_type_dialog_default_name"),
                DataHelper.Instance.GetApps().Count + DataHelper.Instance.GetGames().Count + 1);
            _nameInput.text = _defaultName;
            _appButton.onClick.AddListener(() => CreateProgramm(new App(GetName(), 0, 0, 0)));
            _gameButton.onClick.AddListener(() => CreateProgramm(new Game(GetName(), 0, string.Empty, 0)));
            _closeButton.onClick.AddListener(Hide);
            GetComponentInParent<HelpScene>().ShowHelp(HelpType.HELP_08_ROOM_CHOOSE_PROGRAMM_TYPE, null);
        }

        private string GetName()
        {
            return string.IsNullOrEmpty(_nameInput.text.Trim()) ? _defaultName : _nameInput.text.Trim();
        }

        /// <summary>
        /// Saving gives the program its id, so it becomes the current program.
        /// </summary>
        private void CreateProgramm(Programm programm)
        {
            DataHelper.Instance.SaveProgramm(programm);
            Hide();
        }
    }
}
