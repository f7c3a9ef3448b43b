/*
 * Keeps a pool of text rows cloned from a sample row, so that each string in Strings has one
 * active row. Setting Strings adds clones as needed and hides leftover rows instead of destroying
 * them. The sample itself serves as the first row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class TextList : MonoBehaviour
    {	

        [SerializeField]
        private GameObject _itemSample;

        private List<string> _strings = new List<string>();
        private List<GameObject> _items = new List<GameObject>();

        public List<string> Strings
        {
            get { return _strings; }
            set
            {
                // Only the list reference is stored; later changes to that list show only when
                // Strings is assigned again.
                _strings = value;                
                UpdateCreateItems();
            }
        }

        private void UpdateCreateItems()
        {
            // The first refresh puts the sample in the pool as row 0; clones are then made under
            // the sample's parent.
            if (_items.Count == 0)
            {
                _items = new List<GameObject> {_itemSample};
            }

            Transform parent = _itemSample.GetComponent<RectTransform>().parent;
            // The loop runs to the larger of the two counts. With 2 rows and 3 strings it adds one
            // clone; with 3 rows and 1 string it hides rows 1 and 2. An empty list hides the
            // sample too.
            for (int i = 0; i < _items.Count || i < Strings.Count; i++)
            {
                if (i < Strings.Count)
                {
                    if (i >= _items.Count)
                    {
                        _items.Add(Instantiate(_itemSample.gameObject, parent));
                    }                    
                    _items[i].gameObject.SetActive(true);
                    _items[i].GetComponentInChildren<Text>().text = _strings[i];
                }
                else
                {
                    _items[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
