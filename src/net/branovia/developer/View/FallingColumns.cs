/*
 * Fills a strip with FallingColumn copies of a sample once, in Start, each with a random text size
 * and speed. It uses the same pool pattern as a resizable list: the sample is the first column,
 * clones are added as needed, and extra ones are hidden. Smaller text gets more rows and a shorter
 * path, so every column still covers the same height.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{

    [RequireComponent(typeof(HorizontalLayoutGroup))]
    public class FallingColumns : MonoBehaviour
    {
        [SerializeField]
        private GameObject _itemSample;
        [SerializeField]
        private int _columns;
        [SerializeField]
        private int _rows;
        [SerializeField]
        private int _mediumTextSize;
        [SerializeField]
        private float _mediumCycleDuration;
        [SerializeField]
        private float _columnPath;

        private List<GameObject> _items = new List<GameObject>();

        private void Start()
        {
            UpdateCreateItems();
        }

        private void UpdateCreateItems()
        {
            if (_items.Count == 0)
            {
                _items = new List<GameObject>
                {
                    _itemSample
                };
            }
            var parentTransform = _itemSample.GetComponent<RectTransform>().parent;
            for (var i = 0; i < _items.Count || i < _columns; i++)
            {
                if (i < _columns)
                {
                    if (i >= _items.Count)
                    {
                        // Clones are placed under the sample's parent, next to it.
                        _items.Add(Instantiate(_itemSample.gameObject, parentTransform));
                    }
                    _items[i].gameObject.SetActive(true);
                    // The sample must carry a FallingColumn component, or the next line fails.
                    var column = _items[i].GetComponent<FallingColumn>();
                    column.Active = true;
                    // With a medium size of 40 and a random factor of 0.75, textSize is 30 and
                    // scale is 0.75. Then 20 rows become ceil(26.67) = 27, and a path of 100
                    // becomes 75.
                    var textSize = (int)(_mediumTextSize*Random.Range(0.5f, 1f));
                    var scale = (float) textSize/_mediumTextSize;
                    var rows = (int) Mathf.Ceil(_rows/scale);
                    // Each column's cycle lasts between half and one and a half times the medium
                    // duration.
                    var duration = _mediumCycleDuration*Random.Range(0.5f, 1.5f);
                    var path = _columnPath * scale;
                    column.Setup(textSize, rows, duration, path);
                }
                else
                {
                    _items[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
