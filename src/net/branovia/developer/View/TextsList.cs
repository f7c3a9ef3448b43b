/*
 * Pools TextsLine rows the same way TextList pools text rows: the sample becomes row 0, clones are
 * added under its parent as needed, and extra rows are hidden. Each row gets one string array and
 * the shared LocalizedCount. Changing LocalizedCount does not redraw anything, so it has to be set
 * before Strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace net.branovia.developer.View
{
    public class TextsList : MonoBehaviour
    {

        [SerializeField]
        private TextsLine _itemSample;

        /// <summary>
        /// Сколько текстов из массива будет обязательно локализоваться.
        /// Остальные тексты выводятся как есть.
        /// </summary>
        private int _localizedCount = 0;
        private List<string[]> _strings = new List<string[]>();
        private List<TextsLine> _items = new List<TextsLine>();

        public List<string[]> Strings
        {
            get { return _strings; }
            set
            {
                _strings = value;
                UpdateCreateItems();
            }
        }
        /// <summary>
        /// The setter only stores the value; rows change only on the next Strings assignment.
        /// </summary>
        public int LocalizedCount
        {
            get { return _localizedCount; }
            set
            {
                _localizedCount = value;
            }
        }

        private void UpdateCreateItems()
        {
            if (_items.Count == 0)
            {
                // The first refresh puts the sample in the pool as row 0.
                _items = new List<TextsLine> { _itemSample };
            }

            Transform parent = _itemSample.GetComponent<RectTransform>().parent;
            // The loop runs to the larger of the two counts. For example, 1 row and 3 arrays adds
            // two clones, and 3 rows with an empty list hides all three.
            for (int i = 0; i < _items.Count || i < Strings.Count; i++)
            {
                if (i < Strings.Count)
                {
                    if (i >= _items.Count)
                    {
                        // Each clone's TextsLine component is what goes into the pool.
                        _items.Add(Instantiate(_itemSample.gameObject, parent).GetComponent<TextsLine>());
                    }
                    _items[i].gameObject.SetActive(true);
                    // Each array must fit in that row's slots, or SetTexts throws partway through
                    // the refresh.
                    _items[i].SetTexts(_localizedCount, _strings[i]);
                }
                else
                {
                    _items[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
