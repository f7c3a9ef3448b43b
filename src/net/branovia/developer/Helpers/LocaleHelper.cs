/*
 * Chooses the game's text locale: it uses the player's choice saved in PlayerPrefs, and otherwise
 * derives one from the device's system language. GetCurrentLocale is the single source the other
 * members build on. Cycling picks the entry after it in Constants.Locales, the display names
 * upper-case it, and GetCultureInfo maps it to a .NET culture.
 */
using System;
using System.Globalization;
using UnityEngine;
using net.branovia.developer.Utils;
using System.Linq;

namespace net.branovia.developer.Helpers
{
    public class LocaleHelper
    {
        public const string PrefLocale = "locale";

        private static readonly SystemLanguage[] RuTextLanguages =
        {
            SystemLanguage.Belarusian,
            SystemLanguage.Russian,
            SystemLanguage.Ukrainian
        };

        public static bool IsVk()
        {
            // True for Belarusian, Russian and Ukrainian systems; this reads only the device
            // language and ignores any saved locale.
            return Array.IndexOf(RuTextLanguages, Application.systemLanguage) >= 0;
        }

        public static void SwitchToNextLocale()
        {
            SetLocale(GetNextLocale());
        }

        private static void SetLocale(string locale)
        {
            if (!Constants.Locales.Contains(locale))
            {
                throw new SystemException("[LocaleHelper] no locale found: " + locale);
            }
            Debug.Log("[LocaleHelper] SetLocale : " + locale);
            // The preference is written before TextHelper is notified, so a GetCurrentLocale call
            // made during that notification already returns the new value.
            PlayerPrefs.SetString(PrefLocale, locale);
            TextHelper.OnLanguageChanged(locale);
        }

        public static string GetCurrentLocale()
        {
            // A saved value that is not listed in Constants.Locales is ignored, and the
            // system-language defaults below apply instead.
            var preferenceLocale = PlayerPrefs.GetString(PrefLocale, string.Empty);

            if (Constants.Locales.Contains(preferenceLocale))
            {
                return preferenceLocale;
            }

            if (Array.IndexOf(RuTextLanguages, Application.systemLanguage) >= 0)
            {
                return "ru";
            }
            
            if (Application.systemLanguage == SystemLanguage.French)
            {
                return "fr";
            }

            if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                return "pt";
            }

            return "en";
        }

        public static string GetNextLocale()
        {
            // Wraps with modulo: with four locales and the current one at index 3, (3 + 1) % 4
            // gives 0. A current locale absent from the array makes IndexOf return -1, so the
            // result is the first entry.
            return Constants.Locales[
                (Array.IndexOf(Constants.Locales, GetCurrentLocale()) + 1) % Constants.Locales.Length];
        }

        public static string GetCurrentLocaleName()
        {
            return GetCurrentLocale().ToUpper();
        }

        public static string GetNextLocaleName()
        {
            return GetNextLocale().ToUpper();
        }

        /// <summary>
        /// Полезно для дат в игре
        /// </summary>
        public static CultureInfo GetCultureInfo()
        {
            if (GetCurrentLocale().Equals("ru"))
            {
                return CultureInfo.GetCultureInfo("ru-Ru");

            }
            if (GetCurrentLocale().Equals("fr"))
            {
                return CultureInfo.GetCultureInfo("fr-FR");
            }
            if (GetCurrentLocale().Equals("pt"))
            {
                return CultureInfo.GetCultureInfo("pt-PT");
            }

            return CultureInfo.GetCultureInfo("en-US");
        }
    }
}
