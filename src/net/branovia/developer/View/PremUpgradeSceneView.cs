/*
 * Shows an upgrade scene element only when its upgrade is active, its premium purchase is owned,
 * the gold PC is enabled and no conflicting upgrade is active, fading it in with a particle effect
 * when it first appears.
 */
using System.Linq;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class PremUpgradeSceneView : UpgradeSceneView
    {
        [SerializeField]
        private global::Model.PremPurchaseType _premPurchaseType;
        public override void UpdateVisibility()
        {
            // All four conditions must hold; a single active conflicting upgrade hides the
            // element.
            bool visible = UpgradeUtils.IsUpgradeActive(_activeUpgradeType) && PremPurchaseUtils.IsPurchased(_premPurchaseType) && PremPurchaseUtils.IsGoldPcEnabled() && !_conflictingUpgradeTypes.Any(UpgradeUtils.IsUpgradeActive);


            gameObject.SetActive(visible);
            // The effect plays only on a change from hidden to visible, and only when
            // _effectAllowed is set.
            if (visible && !_prevVisible && _effectAllowed)
            {
                Image image = GetComponent<Image>();
                // Alpha is reset to zero first so CrossFadeAlpha fades to full over two seconds
                // (ignoreTimeScale is false).
                image.canvasRenderer.SetAlpha(0);
                image.CrossFadeAlpha(1, 2, false);
                // The particle is placed at the configured position through the parent
                // UpgradeScene.
                GetComponentInParent<Scene.UpgradeScene>().ShowAppearParticle(_appearEffectPosition.x, _appearEffectPosition.y);
            }
            // Recorded for the next call, so staying visible does not replay the effect.
            _prevVisible = visible;
        }
    }
}
