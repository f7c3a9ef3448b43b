/*
 * Fills the texts and the trophy from ConfCompetition, which the caller sets before Start runs,
 * and hides the dialog when OnAnimationEnded is called.
 */
using Helpers;
using Model;
using net.branovia.developer.Model;
using net.branovia.developer.View;
using net.branovia.Dialogs.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.Dialogs
{
    /// <summary>
    /// Shows the won event, its rewards and its trophy; it closes when the win box's animation ends.
    /// </summary>
    public class WinDialog : Dialog
    {
        [SerializeField]
        private LocalizedText _titleText;

        [SerializeField]
        private Image _trophyImage;

        [SerializeField]
        private Text _expText;

        [SerializeField]
        private Text _moneyText;

        [SerializeField]
        private Text _popularityText;

        /// <summary>
        /// This is read only in Start, so a later change shows nothing new; a null value at Start
        /// throws.
        /// </summary>
        public ConfCompetition ConfCompetition { get; set; }

        protected override void Start()
        {
            base.Start();
            Upgrade trophy = UpgradesContainer.GetUpgrade(ConfCompetition.UpgradeType);
            _titleText.SetText(ConfCompetition.NameKey);
            // The path is the upgrade's IconsFolder and IconName joined with no separator.
            _trophyImage.sprite = Resources.Load<Sprite>(trophy.IconsFolder + trophy.IconName);
            // Each reward gets a plus sign, e.g. Exp 50 shows "+50 XP" and Money 200 shows
            // "+200$".
            _expText.text = "+" + ConfCompetition.Exp + " XP";
            _moneyText.text = "+" + ConfCompetition.Money + "$";
            _popularityText.text = "+" + ConfCompetition.Popularity;
        }

        public void OnAnimationEnded()
        {
            Hide();
        }
    }
}
