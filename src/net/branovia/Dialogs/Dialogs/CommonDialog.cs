/*
 * A reusable message dialog, set up through chained setters that each return the same instance, so
 * a caller can set the title, message, handlers and button visibility in one expression. Start
 * wires the three buttons to their click methods once. Those methods read the stored handler at
 * click time, so a handler set after Start still takes effect. Every click hides the dialog first
 * and then runs its handler, if there is one.
 */
using UnityEngine.UI;
using UnityEngine;
using net.branovia.developer.View;

namespace net.branovia.Dialogs.Dialogs {

	public class CommonDialog : Dialog {

		[SerializeField]
		private LocalizedText _txtTitle;

		[SerializeField]
		private LocalizedText _txtMessage;

		[SerializeField]
		private Button _positiveButton;

		[SerializeField]
		private Button _neutralButton;

		[SerializeField]
		private Button _negativeButton;


		/// <summary>
		/// Handlers stay null until set, and a null handler makes its button only hide the dialog.
		/// </summary>
		private PositiveHandler _positioveHandler;

		private NeutralHandler _neutralHandler;

		private NegativeHandler _negativeHandler;



		protected override void Start () {
			base.Start ();
			_positiveButton.onClick.AddListener (OnPositiveClicked);
			_neutralButton.onClick.AddListener (OnNeutralClicked);
			_negativeButton.onClick.AddListener (OnNegativeClicked);
		}

		public CommonDialog SetTitle(string textKey) {
			_txtTitle.SetText(textKey);
			return this;
		}

		/// <summary>
		/// The key and the format arguments are passed together to LocalizedText.
		/// </summary>
		public CommonDialog SetTitle(string textKey, params object[] args) {
			_txtTitle.SetText(textKey, args);
			return this;
		}

		public CommonDialog SetMessage(string textKey) {
			_txtMessage.SetText(textKey);
			return this;
		}

		public CommonDialog SetMessage(string textKey, params object[] args) {
			_txtMessage.SetText(textKey, args);
			return this;
		}

		public CommonDialog SetPositiveHandler(PositiveHandler positiveHandler) {
			_positioveHandler = positiveHandler;
			return this;
		}

		/// <summary>
		/// Disabling a button deactivates its GameObject, so the button is taken out of view
		/// instead of just being made unclickable.
		/// </summary>
		public CommonDialog SetPositiveEnabled(bool buttonEnabled) {
			_positiveButton.gameObject.SetActive(buttonEnabled);
			return this;
		}

		public CommonDialog SetNeutralHandler(NeutralHandler neutralHandler) {
			_neutralHandler = neutralHandler;
			return this;
		}

		public CommonDialog SetNeutralEnabled(bool buttonEnabled) {
			_neutralButton.gameObject.SetActive(buttonEnabled);
			return this;
		}

		public CommonDialog SetNegativeHandler(NegativeHandler negativeHandler) {
			_negativeHandler = negativeHandler;
			return this;
		}

		public CommonDialog SetNegativeEnabled(bool buttonEnabled) {
			_negativeButton.gameObject.SetActive(buttonEnabled);
			return this;
		}

		public void OnPositiveClicked() {
			Debug.Log("[CommonDialogController] OnPositiveClicked");
			// Hide is called before the handler, so anything the handler opens is requested after
			// the hide.
			Hide();
			if (_positioveHandler != null) {
				_positioveHandler();
			}
		}

		public void OnNeutralClicked() {
			Debug.Log("[CommonDialogController] OnNeutralClicked");
			Hide();
			if (_neutralHandler != null) {
				_neutralHandler();
			}
		}

		public void OnNegativeClicked() {
			Debug.Log("[CommonDialogController] OnNegativeClicked");
			Hide();
			if (_negativeHandler != null) {
				_negativeHandler();
			}
		}

		
			public delegate void NegativeHandler();

			public delegate void NeutralHandler();

			public delegate void PositiveHandler();
}
}
