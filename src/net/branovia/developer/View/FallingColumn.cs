/*
 * Scrolls a vertical column of random letters downward in an endless loop. Setup fills the rows
 * and sets the font size. While Active is true, Update slides the text down by _columnPath over
 * each cycle. When a cycle ends it drops the bottom letter, adds a new one on top, and restarts
 * the offset, so the fall looks continuous. Awake has to run before Setup because Setup writes
 * into _text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class FallingColumn : MonoBehaviour
    {
        /// <summary>
        /// The trailing spaces make some rows come out blank.
        /// </summary>
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ               ";

        public bool Active { get; set; }

        private float _cycleDuration;
        private float _columnPath;

        private Text _text;
        private RectTransform _textTransform;

        private List<string> _rowStrings;
        private float _timer;

        private void Awake()
        {
            _text = GetComponentInChildren<Text>();
            _textTransform = _text.GetComponent<RectTransform>();
        }

        public void Setup(int fontSize, int rowsCount, float cycleDuration, float columnPath)
        {
            _rowStrings = new List<string>();
            for (int i = 0; i < rowsCount; i++)
            {
                _rowStrings.Add(GetRandomLetter());
            }
            _text.text = string.Join("\n", _rowStrings.ToArray());
            _text.fontSize = fontSize;

            _cycleDuration = cycleDuration;
            _columnPath = columnPath;
        }

        private void Update()
        {
            if (!Active)
            {
                return;
            }

            _timer += Time.deltaTime;

            if (_timer > _cycleDuration)
            {
                // The modulo keeps the leftover time so the speed does not drift. Even if a frame
                // spans several cycles, only one row shifts.
                _timer = _timer%_cycleDuration;
                _rowStrings.RemoveAt(_rowStrings.Count - 1);
                _rowStrings.Insert(0, GetRandomLetter());
                _text.text = string.Join("\n", _rowStrings.ToArray());
            }

            // With a path of 40, halfway through a cycle the text sits at y = -20.
            _textTransform.anchoredPosition = new Vector2(0, -_columnPath*_timer/_cycleDuration);
        }

        private string GetRandomLetter()
        {
            // The integer Random.Range excludes its upper bound, so the index always stays inside
            // Alphabet.
            return Alphabet[UnityEngine.Random.Range(0, Alphabet.Length)].ToString();
        }
    }
}
