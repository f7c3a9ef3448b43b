/*
 * Sets its Text to a light colour chosen by the room skin of the enclosing CommonScene, once in
 * Start, with Room1 used when there is no CommonScene parent. A skin outside the three cases
 * leaves the Text colour unchanged instead of throwing.
 */
using net.branovia.developer.Scene;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    [RequireComponent(typeof(Text))]
    public class LightSkinText : MonoBehaviour
    {
        /// <summary>
        /// The Room1 and Room2 defaults are the same; Room3 is cooler. Values set in the scene
        /// replace these defaults.
        /// </summary>
        [SerializeField]
        private Color _room1Color = new Color(242/255f, 225/255f, 208/255f);
        [SerializeField]
        private Color _room2Color = new Color(242/255f, 225/255f, 208/255f);
        [SerializeField]
        private Color _room3Color = new Color(230/255f, 234/255f, 238/255f);

        // Use this for initialization
        void Start()
        {
            CommonScene common = GetComponentInParent<CommonScene>();
            switch (common != null ? common.GetSkin() : global::Model.Skin.Room1)
            {
                case global::Model.Skin.Room1:
                    GetComponent<Text>().color = _room1Color;
                    break;
                case global::Model.Skin.Room2:
                    GetComponent<Text>().color = _room2Color;
                    break;
                case global::Model.Skin.Room3:
                    GetComponent<Text>().color = _room3Color;
                    break;
            }
        }
    }
}
