/*
 * Displays a purchase item's icon, reloading the sprite whenever PurchaseItem is assigned.
 */
using net.branovia.developer.Model;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class NewLevelItem : MonoBehaviour
    {
        [SerializeField] 
        private Image _image;

        private PurchaseItem _purchaseItem;
        
        public PurchaseItem PurchaseItem
        {
            get
            {
                return _purchaseItem;
            }

            set
            {
                // Assigning refreshes the image at once; the value must not be null, because
                // UpdateView reads it.
                _purchaseItem = value;
                UpdateView();
            }
        }

        private void UpdateView()
        {
            // Folder and name are concatenated directly, so IconsFolder must end with a path
            // separator; a path with no matching asset leaves the sprite null.
            _image.sprite = Resources.Load<Sprite>(_purchaseItem.IconsFolder + _purchaseItem.IconName);
        }
    }
}
