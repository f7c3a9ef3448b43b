/*
 * Lets the player edit the avatar face, background and name, keeping the picks in two string
 * fields and the text box until OK is pressed. The arrow buttons step through PlayerViewUtils'
 * icon and background arrays with wrap-around and preview each sprite from Resources. Save then
 * writes all three values, marks the dialog as shown, broadcasts PLAYER_VIEW_CHANGED and
 * PLAYER_STATE_CHANGED, and charges energy only when something differs from what was stored.
 */
using System;
using net.branovia.developer;
using net.branovia.developer.Helpers;
using net.branovia.developer.Utils;
using net.branovia.Dialogs.Dialogs;
using Helpers;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

namespace Dialogs {
    public class PlayerViewDialog : Dialog {

        /// <summary>
        /// Data key written as 1 through DataHelper.SetLong on every save.
        /// </summary>
        public const string DialogShown = "PlayerViewDialogShown";

        [SerializeField]
        private Image _playerIcon;
        [SerializeField]
        private Image _playerBack;
        [SerializeField]
        private InputField _nameInput;
        [SerializeField]
        private Button _prevFaceButton;
        [SerializeField]
        private Button _nextFaceButton;
        [SerializeField]
        private Button _prevBackButton;
        [SerializeField]
        private Button _nextBackButton;
        [SerializeField]
        private Button _okButton;

        /// <summary>
        /// Unsaved picks; PlayerViewUtils keeps the stored names until Save runs.
        /// </summary>
        private string _playerIconName;
        private string _playerBackName;

        protected override void Start() {
            base.Start();

            _playerIconName = PlayerViewUtils.GetPlayerIcon();
            _playerBackName = PlayerViewUtils.GetPlayerBack();

            _playerIcon.sprite = Resources.Load<Sprite>("PlayerView/" + _playerIconName);
            _playerBack.sprite = Resources.Load<Sprite>("PlayerView/" + _playerBackName);
            _nameInput.text = PlayerViewUtils.GetPlayerName();

            _prevFaceButton.onClick.AddListener(PrevPlayerIcon);
            _nextFaceButton.onClick.AddListener(NextPlayerIcon);
            _prevBackButton.onClick.AddListener(PrevPlayerBack);
            _nextBackButton.onClick.AddListener(NextPlayerBack);
            // OK is the only path shown that saves; the arrow buttons change only this preview.
            _okButton.onClick.AddListener(() => {
                Save();
                Hide();
            });
        }

        private void PrevPlayerIcon() {
            // Adding Length - 1 instead of subtracting 1 keeps the sum non-negative before the
            // modulo: with 5 icons, index 0 goes to 4. A name missing from the array gives IndexOf
            // -1, which lands on 3 here and on 0 in NextPlayerIcon.
            int index = (Array.IndexOf(PlayerViewUtils.PlayerIcons, _playerIconName) + PlayerViewUtils.PlayerIcons.Length - 1) % PlayerViewUtils.PlayerIcons.Length;

            _playerIconName = PlayerViewUtils.PlayerIcons[index];
            _playerIcon.sprite = Resources.Load<Sprite>("PlayerView/" + _playerIconName);
        }

        private void NextPlayerIcon() {
            // With 5 icons, index 4 wraps to 0.
            int index = (Array.IndexOf(PlayerViewUtils.PlayerIcons, _playerIconName) + 1) % PlayerViewUtils.PlayerIcons.Length;

            _playerIconName = PlayerViewUtils.PlayerIcons[index];
            _playerIcon.sprite = Resources.Load<Sprite>("PlayerView/" + _playerIconName);
        }

        private void PrevPlayerBack() {
            // Same wrap rule as PrevPlayerIcon, over the background array.
            int index = (Array.IndexOf(PlayerViewUtils.PlayerBacks, _playerBackName) + PlayerViewUtils.PlayerBacks.Length - 1) % PlayerViewUtils.PlayerBacks.Length;

            _playerBackName = PlayerViewUtils.PlayerBacks[index];
            _playerBack.sprite = Resources.Load<Sprite>("PlayerView/" + _playerBackName);
        }

        private void NextPlayerBack() {
            int index = (Array.IndexOf(PlayerViewUtils.PlayerBacks, _playerBackName) + 1) % PlayerViewUtils.PlayerBacks.Length;

            _playerBackName = PlayerViewUtils.PlayerBacks[index];
            _playerBack.sprite = Resources.Load<Sprite>("PlayerView/" + _playerBackName);
        }

        private void Save() {
            // Must be computed before the setters below, since afterwards the stored values would
            // always match the picks.
            bool changed = _playerIconName != PlayerViewUtils.GetPlayerIcon() || _playerBackName != PlayerViewUtils.GetPlayerBack() || _nameInput.text != PlayerViewUtils.GetPlayerName();
            PlayerViewUtils.SetPlayerIcon(_playerIconName);
            PlayerViewUtils.SetPlayerBack(_playerBackName);
            PlayerViewUtils.SetPlayerName(_nameInput.text);

            DataHelper.Instance.SetLong(DialogShown, 1);

            Messenger.Broadcast("PLAYER_VIEW_CHANGED");

            // Saving a new look costs 50 energy; an unchanged one is free. The state event follows
            // so the bars redraw with the new value.
            if (changed) {
                PlayerStateContainer.AddEnergy(-Constants.EnergyPerAction);
            }

            Messenger.Broadcast("PLAYER_STATE_CHANGED");
        }

    }
}
