using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using net.branovia.developer.View;
using UnityEngine;

namespace net.branovia.developer.Scene
{
    /// <summary>
    /// Shows the tutorial hints of a scene, each at most once and one at a time. Callers chain the
    /// next steps from the closed handler.
    /// </summary>
    public class HelpScene : MonoBehaviour
    {
        [SerializeField]
        private GameObject _helpViewPrefab;

        private HelpView _openHelpView;

        /// <summary>
        /// Returns false, doing nothing, for a hint shown before or while another hint is open.
        /// Otherwise shows the hint on top of the scene, marks it shown and returns true; onClosed
        /// (which may be null) runs when the player closes it.
        /// </summary>
        public bool ShowHelp(HelpType type, HelpView.HelpCloseHandler onClosed)
        {
            if (HelpUtils.IsHelpShown(type) || _openHelpView != null)
            {
                return false;
            }
            Debug.Log("[HelpScene] ShowHelp : " + type);
            _openHelpView = Instantiate(_helpViewPrefab, FindObjectOfType<Canvas>().GetComponent<RectTransform>()).GetComponent<HelpView>();
            _openHelpView.transform.SetAsLastSibling();
            _openHelpView.SetHelp(HelpContainer.Get(type));
            _openHelpView.OnHelpClosed += help =>
            {
                _openHelpView = null;
                if (onClosed != null)
                {
                    onClosed(help);
                }
            };
            HelpUtils.SetHelpShown(type, true);
            return true;
        }
    }
}
