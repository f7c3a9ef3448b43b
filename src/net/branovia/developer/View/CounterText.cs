/*
 * Animates an integer shown in a Text toward a target value. SetRealValue stores the target and a
 * per-second speed so the change takes about Time seconds. Update then steps the displayed value
 * each frame without overshooting. updateText writes the prefix and value, calls ChangeHandler
 * whenever the shown number changes, and calls CompleteHandler once the target is reached after
 * each SetRealValue.
 */
using System;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    [RequireComponent(typeof(Text))]
    public class CounterText : MonoBehaviour
    {
        /// <summary>
        /// This constant hides UnityEngine.Time inside the class, which is why Update writes
        /// UnityEngine.Time.deltaTime in full.
        /// </summary>
        private const float Time = 2f;

        public delegate void CompleteHandlerDelegate();

        public delegate void ChangeHandlerDelegate(Int64 value);

        private string _prefix;

        private Int64 _realValue;
        private Int64 _displayedValue;
        private Int64 _prevDisplayedValue;
        private Int64 _changeSpeed;
        /// <summary>
        /// It starts out true so that no completion callback fires before the first SetRealValue.
        /// </summary>
        private bool _completeHandled = true;

        private CompleteHandlerDelegate _completeHandler;
        private ChangeHandlerDelegate _changeHandler;

        public string Prefix
        {
            set { _prefix = value; }
        }

        public CompleteHandlerDelegate CompleteHandler
        {
            get { return _completeHandler; }
            set { _completeHandler = value; }
        }

        public ChangeHandlerDelegate ChangeHandler
        {
            get { return _changeHandler; }
            set { _changeHandler = value; }
        }

        void Start()
        {
        }

        // Update is called once per frame

        void Update()
        {
            if (_displayedValue != _realValue)
            {
                // Each frame moves at least one unit in the direction of the target, and the Min
                // or Max stops it exactly at the target.
                if (_changeSpeed > 0)
                {
                    _displayedValue = (Int64) Mathf.Min(_displayedValue + Mathf.Max(_changeSpeed*UnityEngine.Time.deltaTime, 1),
                        _realValue);
                }
                else
                {
                    _displayedValue = (Int64) Mathf.Max(_displayedValue + Mathf.Min(_changeSpeed*UnityEngine.Time.deltaTime, -1),
                        _realValue);
                }
                updateText();
            }
        }

        public void SetRealValue(Int64 realValue, Boolean animated)
        {
            _completeHandled = false;
            if (animated)
            {
                _realValue = realValue;
                // Going from 0 to 1000 gives a speed of 500 per second. At 60 frames per second a
                // frame adds about 8.33, which the cast cuts to 8. Going from 0 to 10 gives 5 per
                // second, which is below 1 per frame, so the step is 1 and the target is reached
                // in 10 frames.
                var delta = (realValue - _displayedValue)/Time;
                if (delta > 0)
                {
                    _changeSpeed = MathUtils.CeilToLong(delta);
                }
                else
                {
                    _changeSpeed = MathUtils.FloorToLong(delta);
                }
                // Rounding away from zero makes the speed zero only when the target equals the
                // displayed value. Applying it directly still runs updateText, so CompleteHandler
                // fires.
                if (_changeSpeed == 0)
                {
                    ApplyRealValue(realValue);
                }
            }
            else
            {
                // Without animation the display jumps straight to the value.
                ApplyRealValue(realValue);
            }
        }

        public Int64 GetRealValue()
        {
            return _realValue;
        }

        private void ApplyRealValue(Int64 realValue)
        {
            _changeSpeed = 0;
            _realValue = realValue;
            _displayedValue = realValue;
            updateText();
        }

        private void updateText()
        {
            // RequireComponent ensures a Text exists on this object.
            GetComponent<Text>().text = _prefix + _displayedValue;
            if (_prevDisplayedValue != _displayedValue)
            {
                if (_changeHandler != null)
                {
                    _changeHandler.Invoke(_displayedValue);
                }
                _prevDisplayedValue = _displayedValue;
            }
            // _completeHandled is cleared by every SetRealValue, so the callback fires once per
            // call.
            if (_realValue == _displayedValue && !_completeHandled)
            {
                _completeHandled = true;
                if (_completeHandler != null)
                {
                    _completeHandler.Invoke();
                }
            }
        }
    }
}
