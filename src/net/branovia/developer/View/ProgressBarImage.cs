/*
 * In Start, turns the sibling Image into a Filled image with the fill method from the inspector,
 * then sets its fill amount from a progress clamped to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    [RequireComponent(typeof(Image))]
    public class ProgressBarImage : MonoBehaviour
    {
        [SerializeField]
        private Image.FillMethod _fillMethod;

        // Use this for initialization
        void Start()
        {
            GetComponent<Image>().type = Image.Type.Filled;
            GetComponent<Image>().fillMethod = _fillMethod;

        }
        public void SetProgress(float progress)
        {
            // The clamp keeps fillAmount inside 0..1 whichever caller sends the value.
            progress = Mathf.Clamp01(progress);            
            GetComponent<Image>().fillAmount = progress;
        }
    }
}
