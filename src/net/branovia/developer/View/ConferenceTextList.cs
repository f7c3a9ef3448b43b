/*
 * Keeps a pool of copies of a sample row, shows exactly Size of them, and exposes their Text
 * components through Texts. Setting Size rebuilds the list. The sample itself is row 0, and rows
 * beyond Size are hidden rather than destroyed. Texts stays null until Size is first set.
 */
using System.Collections.Generic;
using net.branovia.developer.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class ConferenceTextList : MonoBehaviour
    {
        [SerializeField]
        private GameObject _itemSample;

        public List<Text> Texts { get; private set; }
        private int _size;
        public int Size
        {
            get { return _size; }
            set
            {
                _size = value;
                UpdateCreateItems();
            }
        }

        private List<GameObject> _items = new List<GameObject>();

        private void UpdateCreateItems()
        {
            // The pool is seeded with the sample so it is reused as the first row, and clones go
            // under the same parent.
            if (_items.Count == 0)
            {
                _items = new List<GameObject>
                {
                    _itemSample
                };
            }
            var parentTransform = _itemSample.GetComponent<RectTransform>().parent;
            // A new list is built on every resize, so a reference kept from an earlier Texts does
            // not follow later changes.
            Texts = new List<Text>();
            // The loop runs to the larger of pool size and Size. With 5 pooled rows and Size 2,
            // rows 0 and 1 are shown, rows 2 to 4 are hidden, and Texts holds 2 entries.
            for (var i = 0; i < _items.Count || i < _size; i++)
            {
                if (i < _size)
                {
                    if (i >= _items.Count)
                    {
                        _items.Add(Instantiate(_itemSample.gameObject, parentTransform));
                    }
                    _items[i].gameObject.SetActive(true);
                    var text = _items[i].GetComponentInChildren<Text>();
                    Texts.Add(text);
                }
                else
                {
                    _items[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
