/*
 * Shows the localized string for a key. When the text component is a LocalizedTextMeshProUGUI, it
 * hands the key to that component instead. Otherwise it resolves the key through the localization
 * manager and re-resolves it when the language changes. The choice between these two paths is made
 * in OnEnable, so OnEnable must run before values arrive.
 */
using System;
using Localization;
using MVVM.Adapters.Core;
using TMPro;

namespace MVVM.Adapters.String
{
    [Serializable]
    public class StringToLocalizedTextAdapter : IAdapter<string>, IMonoEnableDisableAdapter<string>
    {
        [Inject] private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();

        public TMP_Text text;

        /// <summary>
        /// The last key is kept so a language change can look it up again.
        /// </summary>
        private string _keyValue;

        private bool _localizedText;
        private LocalizedTextMeshProUGUI _localizedTextComponent;

        public void OnEnable(string value)
        {
            // Checked here rather than on construction, since the serialized text field is assigned
            // only after the instance is created.
            if (text is LocalizedTextMeshProUGUI localizedTextMeshProUGUI)
            {
                _localizedTextComponent = localizedTextMeshProUGUI;
                _localizedText = true;
            }

            // Only plain text components subscribe, because the localized component is left to
            // refresh itself.
            if (!_localizedText)
            {
                _localizationManager.OnLanguageChanged += OnLanguageChanged;
            }
        }

        public void OnDisable()
        {
            if (!_localizedText)
            {
                _localizationManager.OnLanguageChanged -= OnLanguageChanged;
            }
        }

        public void OnValueChanged(string value)
        {
            _keyValue = value;

            if (_localizedText)
            {
                // The key is handed to the component rather than resolved here.
                _localizedTextComponent.SetLocalizeKey(value);
                return;
            }

            text.text = _localizationManager.GetValue(value);
        }

        private void OnLanguageChanged(LanguageCode languageCode)
        {
            text.text = _localizationManager.GetValue(_keyValue);
        }
    }
}
