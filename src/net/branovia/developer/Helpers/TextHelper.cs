using System.Collections.Generic;
using UnityEngine;

namespace net.branovia.developer.Helpers
{
    /// <summary>
    /// The texts of the current locale, loaded once from Resources/Texts/&lt;locale&gt;: one
    /// "key=value" a line, "\n" in a value for a line break, lines starting with # ignored.
    /// </summary>
    public static class TextHelper
    {
        private const string TextsFolder = "Texts/";

        private static Dictionary<string, string> _texts;

        private static readonly HashSet<string> MissedKeys = new HashSet<string>();

        /// <summary>
        /// A key with no text gives the key itself; each such key is logged once.
        /// </summary>
        public static string GetText(string key)
        {
            if (_texts == null)
            {
                Load(LocaleHelper.GetCurrentLocale());
            }
            string text;
            if (_texts.TryGetValue(key, out text))
            {
                return text;
            }
            if (MissedKeys.Add(key))
            {
                Debug.Log("[TextHelper] GetText : no text for key '" + key + "'");
            }
            return key;
        }

        public static void OnLanguageChanged(string locale)
        {
            Load(locale);
        }

        private static void Load(string locale)
        {
            _texts = new Dictionary<string, string>();
            TextAsset textAsset = Resources.Load<TextAsset>(TextsFolder + locale);
            if (textAsset == null)
            {
                Debug.LogError("[TextHelper] Load : no texts for locale '" + locale + "'");
                return;
            }
            foreach (string line in textAsset.text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (line.StartsWith("#") || separator <= 0)
                {
                    continue;
                }
                _texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
        }
    }
}
