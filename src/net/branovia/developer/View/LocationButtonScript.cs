/*
 * Button handler that moves to a configured scene, charges energy for the move and broadcasts that
 * the player state changed.
 */
using net.branovia.developer.Helpers;
using net.branovia.developer.Model;
using net.branovia.developer.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class LocationButtonScript : MonoBehaviour
    {
        /// <summary>
        /// Energy deducted per click, passed to AddEnergy as a negative amount.
        /// </summary>
        private const long EnergyPerLocationChange = 50;
        
        [SerializeField]
        private SceneType _sceneType;

        public SceneType SceneType
        {
            get
            {
                return _sceneType;
            }
        }

        private void Start()
        {
            // The scene change is requested first, then energy is deducted, then
            // "PLAYER_STATE_CHANGED" is broadcast so listeners can refresh after the deduction.
            GetComponent<Button>().onClick.AddListener(() => {
                GetComponentInParent<CommonScene>().ChangeScene(_sceneType);
                global::Helpers.PlayerStateContainer.AddEnergy(-EnergyPerLocationChange);
                Messenger.Broadcast("PLAYER_STATE_CHANGED");
            });
        }
    }
}
