/*
 * A button that cycles the app locale and shows an image for the current one. ChangeLanguage
 * switches the locale, refreshes the image, tells the enclosing CommonScene, and broadcasts
 * "LOCALE_CHANGED" through Messenger.
 */
using System;
using net.branovia.developer.Helpers;
using net.branovia.developer.Scene;
using UnityEngine;
using UnityEngine.UI;

namespace net.branovia.developer.View
{
    public class LanguageSwitcher : MonoBehaviour
    {
        [SerializeField]
        private Button _button;
        [SerializeField]
        private Image _localeImage;
        [Header("Sprites for Locales array from Constants.cs")]
        [SerializeField]
        private Sprite[] _localeImages;

        // Use this for initialization
        void Start()
        {
            _button.onClick.AddListener(ChangeLanguage);
            UpdateView();
        }

        public void ChangeLanguage()
        {
            LocaleHelper.SwitchToNextLocale();
            UpdateView();
            // GetComponentInParent returns null when there is no CommonScene above, so this object
            // must sit under one.
            GetComponentInParent<CommonScene>().OnLanguageChanged();
            Messenger.Broadcast("LOCALE_CHANGED");
        }

        private void UpdateView()
        {
            // The sprite is picked by the current locale's position in Constants.Locales, so
            // _localeImages must use the same order. A locale missing from that array gives index
            // -1.
            _localeImage.sprite = _localeImages[Array.IndexOf(Constants.Locales,LocaleHelper.GetCurrentLocale())];
        }
    }
}
