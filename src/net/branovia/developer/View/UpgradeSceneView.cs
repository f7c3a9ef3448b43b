/*
 * Shows a scene object only while its upgrade type is active and none of its conflicting types
 * are. This is checked in Start and whenever UpdateVisibility is called again. When the object
 * goes from hidden to visible, it fades its Image in, asks the parent UpgradeScene for a particle
 * at the appear position and plays a sound. Awake fills in that position from the RectTransform
 * when it was left at zero.
 */
using System.Linq;
using net.branovia.developer.Model;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{    
    public class UpgradeSceneView : MonoBehaviour
    {
        [SerializeField]
        protected UpgradeType _activeUpgradeType;
        [SerializeField]
        protected UpgradeType[] _conflictingUpgradeTypes;
        [SerializeField]
        protected bool _effectAllowed = true;
        [SerializeField]
        protected Vector2 _appearEffectPosition;
        /// <summary>
        /// Starts true, so the first check in Start never plays the appear effect.
        /// </summary>
        protected bool _prevVisible = true;
        // Use this for initialization
        void Awake()
        {
            RectTransform rect = GetComponent<RectTransform>();
            // Если вдруг появляется какой-нибудь объект, без указаний координат отображения эффекта появления,
            // они будут вычисляться из кооедиантов UI-объекта
            if (_appearEffectPosition.x == 0 && _appearEffectPosition.y == 0)
            {

                // For example, position (100, 50) with sizeDelta (40, 20) gives (120, 60).
                _appearEffectPosition.x = rect.position.x + rect.sizeDelta.x / 2;
                _appearEffectPosition.y =  rect.position.y + rect.sizeDelta.y / 2;
            }
            
		}

        // Use this for initialization
        void Start()
        {
            UpdateVisibility();
        }

        public virtual void UpdateVisibility()
        {
            bool upgradeActive = UpgradeUtils.IsUpgradeActive(_activeUpgradeType);
            bool conflictActive = false;
            if (upgradeActive)
            {
                // Conflicts are checked only when the upgrade is active, since the object is
                // hidden otherwise.
                conflictActive = _conflictingUpgradeTypes.Any(UpgradeUtils.IsUpgradeActive);
            }

            bool visible = upgradeActive && !conflictActive;
            gameObject.SetActive(visible);
            
            // Показывает эффект появления объекта (только один)
            if (visible && !_prevVisible && _effectAllowed)
            {
                Image image = GetComponent<Image>();
                image.canvasRenderer.SetAlpha(0.0f);
                image.CrossFadeAlpha(1.0f, 2f, false);
                GetComponentInParent<Scene.UpgradeScene>().ShowAppearParticle(_appearEffectPosition.x, _appearEffectPosition.y);
                Helpers.SoundPlayer.Instance.PlaySound("complete");
            }
            // Saved for the next call, so the effect plays only on a change from hidden to
            // visible.
            _prevVisible = visible;
            
        }
    }
}
