/*
 * Shows localized strings in the UnityEngine.UI.Text component on the same GameObject, looking
 * each key up through TextHelper.GetText. Each Set method resets the mode fields, refills the list
 * of key and argument pairs, then calls UpdateText so the text is rendered at once. UpdateText
 * either joins the looked-up strings with a delimiter or, when a format base is set, passes them
 * as the arguments of string.Format. SetExactText skips lookup entirely until a later Set call
 * switches keys back on. Start renders the serialized key only if no other call has rendered text
 * first.
 */
using System.Collections.Generic;
using System.Text;
using net.branovia.developer.Helpers;
using net.branovia.developer.Model.Data;
using UnityEngine;

namespace net.branovia.developer.View
{
    public class LocalizedText : MonoBehaviour
    {
        /// <summary>
        /// Key rendered at Start, used only when nothing has set the text before Start runs.
        /// </summary>
        [SerializeField] 
        private string _textKey = string.Empty;

        /// <summary>
        /// Format string whose {0}, {1} and so on receive the looked-up texts in list order; null
        /// or empty selects the delimiter-joined mode instead.
        /// </summary>
        private string _formattedBase;
        /// <summary>
        /// Inserted between entries in join mode, never after the last one.
        /// </summary>
        private string _delimeter;

        /// <summary>
        /// Each pair holds a key and its arguments; null arguments mean the looked-up text is used
        /// as is, otherwise it is passed through string.Format with them.
        /// </summary>
        private List<Tuple<string, object[]>> _textKeyArgsPairList = new List<Tuple<string, object[]>>();

        private string _exactText = string.Empty;

        /// <summary>
        /// False means UpdateText shows _exactText verbatim and ignores the key list.
        /// </summary>
        private bool _enabled = true;

        /// <summary>
        /// Set by UpdateText, so Start does not overwrite text that a caller applied before Start
        /// ran.
        /// </summary>
        private bool _textApplied = false;

        private void Start()
        {
            if (_textApplied == false)
            {
                SetText(_textKey);
                UpdateText();
            }
        }

        /// <summary>
        /// Stays in effect until any SetText or SetMultiText call sets _enabled back to true.
        /// </summary>
        public void SetExactText(string text)
        {
            _enabled = false;
            _exactText = text;

            UpdateText();
        }

        /// <summary>
        /// With one entry and an empty delimiter, join mode yields just that key's text, with no
        /// separator.
        /// </summary>
        public void SetText(string textKey)
        {
            _enabled = true;
            _formattedBase = string.Empty;
            _delimeter = string.Empty;

            _textKeyArgsPairList.Clear();
            _textKeyArgsPairList.Add(new Tuple<string, object[]>(textKey, null));

            UpdateText();
        }

        /// <summary>
        /// The arguments are applied to the looked-up text with string.Format, so the localized
        /// string must contain matching placeholders.
        /// </summary>
        public void SetText(string textKey, params object[] args)
        {
            _enabled = true;
            _formattedBase = string.Empty;
            _delimeter = string.Empty;

            _textKeyArgsPairList.Clear();
            _textKeyArgsPairList.Add(new Tuple<string, object[]>(textKey, args));

            UpdateText();
        }

        /// <summary>
        /// Example: delimiter ", " and keys a, b, c render as the three looked-up texts joined as
        /// "A, B, C".
        /// </summary>
        public void SetMultiText(string delimiter, params string[] textKeys)
        {
            _enabled = true;
            _formattedBase = null;
            _delimeter = delimiter;

            _textKeyArgsPairList.Clear();
            foreach (var textKey in textKeys)
            {
                _textKeyArgsPairList.Add(new Tuple<string, object[]>(textKey, null));
            }

            UpdateText();
        }

        /// <summary>
        /// The pairs are added as given, so each entry can carry its own format arguments.
        /// </summary>
        public void SetMultiText(string delimiter, Tuple<string, object[]>[] textData)
        {
            _enabled = true;
            _formattedBase = null;
            _delimeter = delimiter;

            _textKeyArgsPairList.Clear();
            _textKeyArgsPairList.AddRange(textData);

            UpdateText();
        }

        /// <summary>
        /// Example: base "{0} - {1}" with keys a and b renders "A - B"; an empty base falls back to
        /// join mode with an empty delimiter, which concatenates the texts.
        /// </summary>
        public void SetFormattedMultiText(string formatedBase, params string[] textKeys)
        {
            _enabled = true;
            _formattedBase = formatedBase;
            _delimeter = string.Empty;

            _textKeyArgsPairList.Clear();
            foreach (var textKey in textKeys)
            {
                _textKeyArgsPairList.Add(new Tuple<string, object[]>(textKey, null));
            }

            UpdateText();
        }

        public void SetFormattedMultiText(string formatedBase, Tuple<string, object[]>[] textData)
        {
            _enabled = true;
            _formattedBase = formatedBase;
            _delimeter = string.Empty;

            _textKeyArgsPairList.Clear();
            _textKeyArgsPairList.AddRange(textData);

            UpdateText();
        }

        /// <summary>
        /// Re-runs every lookup from the current state, so calling it again picks up whatever
        /// TextHelper.GetText now returns.
        /// </summary>
        public void UpdateText()
        {
            _textApplied = true;
            if (!_enabled)
            {
                gameObject.GetComponent<UnityEngine.UI.Text>().text = _exactText;
                return;
            }

            // The mode is chosen by the format base alone; the delimiter matters only in this
            // branch.
            if (string.IsNullOrEmpty(_formattedBase))
            {
                StringBuilder refText = new StringBuilder();
                for (int i = 0; i < _textKeyArgsPairList.Count; i++)
                {
                    Tuple<string, object[]> textKeyArgsPair = _textKeyArgsPairList[i];
                    // An empty or null key still takes a slot and contributes empty text, so
                    // delimiters around it remain.
                    if (!string.IsNullOrEmpty(textKeyArgsPair.Item1) && textKeyArgsPair.Item2 != null)
                    {
                        refText.Append(string.Format(TextHelper.GetText(textKeyArgsPair.Item1), textKeyArgsPair.Item2));
                    }
                    else if (!string.IsNullOrEmpty(textKeyArgsPair.Item1))
                    {
                        refText.Append(TextHelper.GetText(textKeyArgsPair.Item1));
                    }
                    else
                    {
                        refText.Append(string.Empty);
                    }
                    
                    if (i < _textKeyArgsPairList.Count - 1)
                    {
                        refText.Append(_delimeter);
                    }
                }
                // The Text component is fetched on every render, so one must sit on this
                // GameObject.
                gameObject.GetComponent<UnityEngine.UI.Text>().text = refText.ToString();
            }
            else
            {
                // Index i here fills placeholder {i} of the format base, empty keys giving empty
                // strings.
                string[] textList = new string[_textKeyArgsPairList.Count];
                for (int i = 0; i < _textKeyArgsPairList.Count; i++)
                {
                    Tuple<string, object[]> textKeyArgsPair = _textKeyArgsPairList[i];
                    if (!string.IsNullOrEmpty(textKeyArgsPair.Item1) && textKeyArgsPair.Item2 != null)
                    {
                        textList[i] = string.Format(TextHelper.GetText(textKeyArgsPair.Item1), textKeyArgsPair.Item2);
                    }
                    else if (!string.IsNullOrEmpty(textKeyArgsPair.Item1))
                    {
                        textList[i] = TextHelper.GetText(textKeyArgsPair.Item1);
                    }
                    else
                    {
                        textList[i] = string.Empty;
                    }
                }

                // string.Format throws a FormatException if the base refers to an index at or
                // beyond the number of entries.
                gameObject.GetComponent<UnityEngine.UI.Text>().text = string.Format(_formattedBase, textList);
            }
        }
    }
}
