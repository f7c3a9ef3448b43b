/*
 * Fills a fixed set of LocalizedText slots from an array of strings. The first localizedCount
 * entries are localized through SetText, the rest are shown as given through SetExactText, and
 * slots past the end of the array are cleared. More strings than slots throws before any slot
 * changes.
 */
using System;
using UnityEngine;

namespace net.branovia.developer.View
{
    public class TextsLine :MonoBehaviour
    {
        [SerializeField]
        private LocalizedText[] _texts;

        /// <summary>
        /// Количество текстов которые будут локализироваться.
        /// Остальные тексты выводятся как есть.
        /// </summary>
        /// <param name="localizedCount"></param>
        /// <param name="nameKeys"></param>
        public void SetTexts(int localizedCount, params string[] nameKeys)
        {
            // The check comes first, so a call with too many strings leaves every slot as it was.
            if (nameKeys.Length > _texts.Length)
            {
                throw new SystemException("[TextsLine] SetTexts : nameKeys.Length > _texts.Length");
            }
            for (int i = 0; i < _texts.Length; i++)
            {
                if (i < nameKeys.Length)
                {
                    // For example, with localizedCount 1, strings ["title", "42"] and 3 slots:
                    // slot 0 is localized from "title", slot 1 shows "42" as is, and slot 2 is
                    // emptied. A count of 0 or less localizes nothing.
                    if (i < localizedCount)
                    {
                        _texts[i].SetText(nameKeys[i]);
                    }
                    else
                    {
                        _texts[i].SetExactText(nameKeys[i]);
                    }
                }
                else
                {
                    _texts[i].SetExactText(string.Empty);
                }
            }
        }
    }
}
