/*
 * Picks a plural form of a localization key from an int and formats the localized string with that
 * number. It re-renders whenever the language changes while the adapter is enabled.
 */
using System;
using Localization;
using MVVM.Adapters.Core;
using TMPro;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToPluralLocalizedTextAdapter : IMonoEnableDisableAdapter<int>
    {
        [Inject] private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();

        public TMP_Text text;

        public string key;

        /// <summary>
        /// Kept so OnLanguageChanged can rebuild the text for the current number.
        /// </summary>
        private int _keyValue;

        public void OnEnable(int value)
        {
            _localizationManager.OnLanguageChanged += OnLanguageChanged;
        }


        public void OnDisable()
        {
            _localizationManager.OnLanguageChanged -= OnLanguageChanged;
        }

        public void OnValueChanged(int value)
        {
            _keyValue = value;
            SetText(_keyValue);
        }

        private void OnLanguageChanged(LanguageCode languageCode)
        {
            SetText(_keyValue);
        }

        /// <summary>
        /// A value of 1 gives key_one, 2 to 4 give key_few, and everything else gives key_many,
        /// including 0, 5, 11, 21 and negatives.
        /// </summary>
        private string GetPluralKey(int value)
        {
            return value == 1
                ? key + "_one"
                : (value is > 1 and < 5
                    ? key + "_few"
                    : key + "_many");
        }

        private void SetText(int value)
        {
            string format = _localizationManager.GetValue(GetPluralKey(value));
            // The raw int, not an abbreviation, fills the format's "{0}".
            text.text = string.Format(format, value);
        }
    }
}
