/*
 * Shows one workplace slot as one of three panels (blocked, empty or active order) and passes its
 * button clicks on to listeners. SetData picks the panel from the workplace's purchase and unlock
 * state and the given order. For an order it fills in price, XP and title, and for a running order
 * it also fills a progress bar and countdown. Start wires four buttons to raise ButtonHandler with
 * whatever workplace and order SetData last stored. The video button instead asks the enclosing
 * WorkplacesListDialog to play a video.
 */
using System;
using net.branovia.developer.Dialogs;
using net.branovia.developer.Utils;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class WorkplaceItemView : MonoBehaviour
    {
        private const string TimerFormat = "{0:D2}:{1:D2}:{2:D2}";

        [SerializeField] private GameObject _blockedPrent;
        [SerializeField] private Button _buyButton;

        [SerializeField] private GameObject _emptyParent;
        [SerializeField] private Button _takeOrderButton;

        [SerializeField] private GameObject _activeParent;
        [SerializeField] private Text _priceText;
        [SerializeField] private Text _expText;
        [SerializeField] private LocalizedText _titleText;
        [SerializeField] private Text _timerText;
        [SerializeField] private ProgressBar _progressBar;
        [SerializeField] private Button _completeButton;
        [SerializeField] private Button _cancelButton;
        [SerializeField] private Button _videoButton;
        [SerializeField] private GameObject _cancelParent;

        private Workplace _workplace;
        private Order _order;

        public delegate void ItemButtonHandler(Workplace workplace, Order order);

        /// <summary>
        /// The buy, take-order, complete and cancel buttons all raise this same event, so a
        /// listener has to tell the action apart from the workplace and order it receives, not from
        /// the button.
        /// </summary>
        public event ItemButtonHandler ButtonHandler;

        private void Start()
        {
            _buyButton.onClick.AddListener(() =>
            {
                if (ButtonHandler != null)
                    ButtonHandler(_workplace, _order);
            });

            _takeOrderButton.onClick.AddListener(() =>
            {
                if (ButtonHandler != null)
                    ButtonHandler(_workplace, _order);
            });

            _completeButton.onClick.AddListener(() =>
            {
                if (ButtonHandler != null)
                    ButtonHandler(_workplace, _order);
            });

            _cancelButton.onClick.AddListener(() =>
            {
                if (ButtonHandler != null)
                    ButtonHandler(_workplace, _order);
            });
            _videoButton.onClick.AddListener(PlayVideo);
        }

        public void SetData(Workplace workplace, Order order)
        {
            _workplace = workplace;
            _order = order;

            // An unpurchased workplace shows the blocked panel only when it is unlocked; otherwise
            // all three panels stay hidden.
            if (!workplace.Purchased)
            {
                _blockedPrent.gameObject.SetActive(workplace.Unlocked);
                _emptyParent.gameObject.SetActive(false);
                _activeParent.gameObject.SetActive(false);
                return;
            }

            // A purchased workplace with no order shows only the empty panel.
            if (order == null)
            {
                _blockedPrent.gameObject.SetActive(false);
                _emptyParent.gameObject.SetActive(true);
                _activeParent.gameObject.SetActive(false);
                return;
            }

            _blockedPrent.gameObject.SetActive(false);
            _emptyParent.gameObject.SetActive(false);
            _activeParent.gameObject.SetActive(true);

            _priceText.text = order.GetCheckedPrice() + "$";
            _expText.text = OfficeUtils.GetOrderExp(order) + " XP";
            _titleText.SetText(order.NameKey);
            
            // A completed order shows the complete button instead of the cancel controls, with a
            // full bar and a 00:00:00 timer.
            if (order.Completed)
            {
                _completeButton.gameObject.SetActive(true);
                _cancelParent.gameObject.SetActive(false);
                _progressBar.SetProgress(1f);
                _timerText.text = string.Format(TimerFormat, 0, 0, 0);
                return;
            }
            
            _completeButton.gameObject.SetActive(false);
            _cancelParent.gameObject.SetActive(true);
            // Remaining ticks are the duration minus the time since StartTime, both counted in UTC
            // ticks; a one-hour order started 15 minutes ago leaves 45 minutes.
            var ticks = order.GetCheckedDuration() - (DateTime.UtcNow.Ticks - order.StartTime);
            // Progress is the fraction of time already spent: 45 of 60 minutes left gives 1 - 0.75
            // = 0.25. The float cast stops integer division from collapsing this to 0 or 1.
            _progressBar.SetProgress(1f - (float)ticks / order.GetCheckedDuration());
            // Splits the remaining ticks into hours, minutes and seconds, so 45 minutes formats as
            // 00:45:00; hours go past 24 instead of rolling over into days.
            _timerText.text = string.Format(TimerFormat, 
                ticks / TimeSpan.TicksPerHour,
                ticks % TimeSpan.TicksPerHour / TimeSpan.TicksPerMinute,
                ticks % TimeSpan.TicksPerMinute / TimeSpan.TicksPerSecond);
        }

        /// <summary>
        /// Finds the WorkplacesListDialog on this object or its parents at click time, so the item
        /// only works when it sits under such a dialog.
        /// </summary>
        private void PlayVideo()
        {
            var listDialog = GetComponentInParent<WorkplacesListDialog>();
            listDialog.PlayVideo(_workplace);
        }
    }
}
