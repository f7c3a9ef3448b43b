/*
 * Drives a filled progress image and a caption from one progress value. Each SetProgress overload
 * stores the progress, passes it to the child ProgressBarImage and rewrites the caption in one of
 * two formats: Prefix, number, Suffix, or current, Divider, max. Awake has to run before any
 * SetProgress call, because it finds the child image and, when none was assigned in the inspector,
 * the child Text.
 */
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class ProgressBar : MonoBehaviour
    {
        [SerializeField]
        private Text _text;
        /// <summary>
        /// Found among the children in Awake rather than assigned in the inspector.
        /// </summary>
        private ProgressBarImage _progressBarImage;
        /// <summary>
        /// The value last sent to the image, returned by GetProgress.
        /// </summary>
        private float _progress;

        [SerializeField]
        private string _prefix = string.Empty;

        [SerializeField]
        private string _divider = "/";

        [SerializeField]
        private string _suffix = "%";

        public string Prefix { get { return _prefix; } set { _prefix = value; } }
        public string Divider { get { return _divider; } set { _divider = value; } }
        public string Suffix { get { return _suffix; } set { _suffix = value; } }

        // Use this for initialization
        private void Awake()
        {
            _progressBarImage = GetComponentInChildren<ProgressBarImage>();
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }
        }

        public void SetProgress(float progress)
        {
            _progress = Mathf.Clamp01(progress);
            _progressBarImage.SetProgress(_progress);
            // The percent is rounded up, so 0.123 gives ceil(12.3) = 13 and shows "13%" with the
            // default suffix; Divider is not used here.
            _text.text = Prefix + MathUtils.CeilToLong(_progress * 100) + Suffix;
        }

        public void SetProgress(float progress, long currentValue)
        {
            _progress = Mathf.Clamp01(progress);
            _progressBarImage.SetProgress(_progress);
            // The caption shows currentValue as given, not a figure derived from progress.
            _text.text = Prefix + currentValue + Suffix;
        }

        public void SetProgress(long currentValue, long maxValue, bool showPercents = true)
        {
            if (showPercents)
            {
                // The cast to float comes before the division so that integer division does not
                // truncate; 3 of 4 gives 0.75 and shows "75%".
                SetProgress((float)currentValue / maxValue);
            }
            else
            {
                _progress = Mathf.Clamp01((float)currentValue / maxValue);
                _progressBarImage.SetProgress(_progress);
                // The caption has the form "3/4", with no Prefix or Suffix.
                _text.text = currentValue + Divider + maxValue;
            }
        }

        public void SetProgress(float progress, long currentValue, long maxValue)
        {
            // The progress is stored without clamping, so GetProgress can return a value outside
            // 0..1 here even though the image clamps its own copy.
            _progress = progress;
            _progressBarImage.SetProgress(_progress);
            _text.text = currentValue + Divider + maxValue;
        }

        public float GetProgress()
        {
            return _progress;
        }
    }
}
