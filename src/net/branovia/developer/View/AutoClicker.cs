/*
 * Shows a looping press animation and raises OnClicked on every simulated press, but only while
 * the caller allows it and a video was shown recently. UpdateState combines the caller's flag with
 * the tick count saved through DataHelper, and shows or hides the GameObject. OnVideoShown saves
 * the current time and re-runs UpdateState with the last flag it was given. Each activation starts
 * the coroutine that alternates the up and down images.
 */
using System;
using System.Collections.Generic;
using net.branovia.developer.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class AutoClicker : MonoBehaviour
    {
        public delegate void ClickHandler();
        public event ClickHandler OnClicked;

        [SerializeField]
        private float _delay;

        [SerializeField]
        private float _interval = 0.1f;
        [SerializeField]
        private Image _upImage;
        [SerializeField]
        private Image _downImage;

        public bool Active
        {
            get { return _active; }
        }

        private const String VideoTimePref = "video_played_time";
        /// <summary>
        /// 3600000000 / 3 is 1,200,000,000 ticks; at 100 ns per DateTime tick that is two minutes
        /// after the saved time.
        /// </summary>
        private const Int64 Duration = 3600000000 / 3L;

        private bool _active;
        private bool _enabledByProgramm;

        public void UpdateState(bool enabledByProgramm)
        {
            _enabledByProgramm = enabledByProgramm;
            // The window is open only while the current UTC tick count is below the saved tick
            // count plus Duration.
            _active = DateTime.UtcNow.Ticks < DataHelper.Instance.GetLong(VideoTimePref) + Duration;
            if (_enabledByProgramm && _active)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Unity stops a GameObject's coroutines when it is deactivated, so each
            // SetActive(true) from UpdateState starts exactly one fresh loop.
            StartCoroutine(TypeProgramm());
        }

        public void OnVideoShown()
        {
            DataHelper.Instance.SetLong(VideoTimePref, DateTime.UtcNow.Ticks);
            UpdateState(_enabledByProgramm);
        }

        private IEnumerator<WaitForSeconds> TypeProgramm()
        {
            // The delay applies once per activation, before the first up phase.
            if (_delay > 0)
            {
                yield return new WaitForSeconds(_delay);
            }
            // One cycle lasts two intervals, so the default 0.1 gives one click every 0.2 seconds.
            while (true)
            {
                _upImage.gameObject.SetActive(true);
                _downImage.gameObject.SetActive(false);
                yield return new WaitForSeconds(_interval);
                _upImage.gameObject.SetActive(false);
                _downImage.gameObject.SetActive(true);
                OnTypeProgrammClicked();
                yield return new WaitForSeconds(_interval);
            }
        }

        protected virtual void OnTypeProgrammClicked()
        {
            // Copying the event to a local means the null check and the call use the same
            // delegate.
            var handler = OnClicked;
            if (handler != null) handler();
        }
    }
}
