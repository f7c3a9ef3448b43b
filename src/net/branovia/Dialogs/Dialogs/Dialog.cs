using UnityEngine;

namespace net.branovia.Dialogs.Dialogs {

    /// <summary>
    /// Base of every dialog. Show puts the dialog on top of the given container and tells the shown
    /// delegates; Hide closes it, tells the hidden delegates once and destroys its GameObject. The
    /// setters return this so calls can be chained.
    /// </summary>
    public class Dialog : MonoBehaviour {

        public delegate void OnDialogShown(GameObject dialog);

        public delegate void OnDialogHidden(GameObject dialog);

        private bool _conflicting;

        private bool _hidden;

        private OnDialogShown _shownDelegates;

        private OnDialogHidden _hiddenDelegates;

        protected virtual void Start() {
        }

        /// <summary>
        /// A conflicting dialog closes the other conflicting dialogs when it is shown.
        /// </summary>
        public bool IsConflicting() {
            return _conflicting;
        }

        public Dialog SetConflicting(bool conflicting) {
            _conflicting = conflicting;
            return this;
        }

        public Dialog AddShownDelegate(OnDialogShown shownDelegate) {
            _shownDelegates += shownDelegate;
            return this;
        }

        public Dialog AddHiddenDelegate(OnDialogHidden hiddenDelegate) {
            _hiddenDelegates += hiddenDelegate;
            return this;
        }

        public Dialog Show(RectTransform container) {
            transform.SetParent(container, false);
            transform.SetAsLastSibling();
            gameObject.SetActive(true);
            if (_shownDelegates != null) {
                _shownDelegates(gameObject);
            }
            return this;
        }

        public virtual void Hide() {
            if (_hidden) {
                return;
            }
            _hidden = true;
            gameObject.SetActive(false);
            if (_hiddenDelegates != null) {
                _hiddenDelegates(gameObject);
            }
            Destroy(gameObject);
        }
    }
}
