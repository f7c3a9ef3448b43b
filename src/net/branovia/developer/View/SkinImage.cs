/*
 * In Start, picks one of three sprites from the inspector for its Image by the skin reported by
 * the nearest CommonScene above it. When no CommonScene is found, the Room1 sprite is used. Any
 * other skin value throws.
 */
using System;
using net.branovia.developer.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    [RequireComponent(typeof(Image))]
    public class SkinImage : MonoBehaviour
    {
        [SerializeField]
        private Sprite _room1Sprite;
        [SerializeField]
        private Sprite _room2Sprite;
        [SerializeField]
        private Sprite _room3Sprite;

        // Use this for initialization
        void Start ()
        {
            CommonScene common = GetComponentInParent<CommonScene>();
            // GetComponentInParent also checks this object itself before walking up to its
            // parents.
            global::Model.Skin skin = common != null ? common.GetSkin() : global::Model.Skin.Room1;
            switch (skin)
            {
                case global::Model.Skin.Room1:
                    GetComponent<Image>().sprite = _room1Sprite;
                    break;
                case global::Model.Skin.Room2:
                    GetComponent<Image>().sprite = _room2Sprite;
                    break;
                case global::Model.Skin.Room3:
                    GetComponent<Image>().sprite = _room3Sprite;
                    break;
                default:
                    // A Skin value outside the three handled cases throws here, stopping Start
                    // before any sprite is set.
                    throw new ArgumentOutOfRangeException();
            }
        }	
    }
}
