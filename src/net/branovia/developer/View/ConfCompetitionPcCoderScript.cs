/*
 * Appends code characters to a text field on each PrintChars call. The character list is fetched
 * on the first call and _charsCounter keeps the position, so each call continues the last one's
 * text and wraps back to the list's start.
 */
using System.Collections.Generic;
using net.branovia.developer.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    /// <summary>
    /// The screen of the competition's PC: each click prints code into it, as PcCoderScript does in
    /// the room.
    /// </summary>
    public class ConfCompetitionPcCoderScript : MonoBehaviour
    {
        [SerializeField]
        private Text _codeText;

        private List<char> _baseCodeChars;
        private int _charsCounter;

        private void Awake()
        {
            _codeText.text = string.Empty;
        }

        public void PrintChars(int count)
        {
            if (_baseCodeChars == null)
            {
                _baseCodeChars = CodebaseHelper.Instance.GetRandomCodeChars();
            }
            List<char> printedChars = new List<char>();
            for (int i = 0; i < count; i++)
            {
                _charsCounter++;
                char currentChar = _baseCodeChars[_charsCounter % _baseCodeChars.Count];
                printedChars.Add(currentChar);
                if (!char.IsWhiteSpace(currentChar))
                {
                    // A non-whitespace character uses up two of count and whitespace one: count 3
                    // over the list "ab c" from a fresh start prints "b " (indexes 1 and 2, since
                    // the counter is raised before reading).
                    i++;
                }
            }
            _codeText.text += new string(printedChars.ToArray());
        }
    }
}
