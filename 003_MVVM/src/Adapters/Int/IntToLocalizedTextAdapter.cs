/*
 * Formats a localized string with an int. It re-renders whenever the language changes while the
 * adapter is enabled.
 */
using System;
using Localization;
using MVVM.Adapters.Core;
using UnityEngine;
using TMPro;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToLocalizedTextAdapter : IMonoEnableDisableAdapter<int>
    {
        [Inject] private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();

        public TMP_Text text;

        public string key;

        public bool _useAbbreviation;

        /// <summary>
        /// The last value is kept so a language change can rebuild the text without a new value
        /// arriving.
        /// </summary>
        private int _keyValue;

        public void OnEnable(int value)
        {
            // Must be paired with OnDisable, which removes the same handler.
            _localizationManager.OnLanguageChanged += OnLanguageChanged;
        }


        public void OnDisable()
        {
            _localizationManager.OnLanguageChanged -= OnLanguageChanged;
        }

        public void OnValueChanged(int value)
        {
            _keyValue = value;
            string format = _localizationManager.GetValue(key);
            // Casting to object gives both branches of the conditional one type, so either the
            // abbreviation or the raw int fills "{0}".
            text.text = string.Format(format, _useAbbreviation ? _keyValue.ToAbbreviation() : (object)_keyValue);
        }

        private void OnLanguageChanged(LanguageCode languageCode)
        {
            OnValueChanged(_keyValue);
        }
    }
}
