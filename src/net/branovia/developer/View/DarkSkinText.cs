/*
 * Sets its Text to a dark colour chosen by the room skin of the enclosing CommonScene, once in
 * Start. Without a CommonScene parent the Room1 colour is used. The colours are serialized, so
 * values set in the scene replace these defaults.
 */
using System;
using net.branovia.developer.Scene;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    [RequireComponent(typeof(Text))]
    public class DarkSkinText : MonoBehaviour
    {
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
                default:
                    // Any skin outside the three rooms throws here, so a new skin value needs its
                    // own case.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The Room1 and Room2 defaults are the same colour; only Room3 differs.
        /// </summary>
        [SerializeField]
        private Color _room1Color = new Color(59/255f, 54/255f, 50/255f);
        [SerializeField]
        private Color _room2Color = new Color(59/255f, 54/255f, 50/255f);
        [SerializeField]
        private Color _room3Color = new Color(44/255f, 51/255f, 61/255f);
    }
}
