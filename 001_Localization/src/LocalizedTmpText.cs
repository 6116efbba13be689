using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Localization
{
    [Obsolete("Use LocalizedTextMeshProUGUI")]
    public class LocalizedTmpText : MonoBehaviour
    {
        private readonly LocalizationManager _localizationManager = LocalizationManager.Instance;
        private TMP_Text _text;
        private string _key = string.Empty;
        private bool _initialized;

        private void OnEnable()
        {
            if (!_initialized)
            {
                Init();
            }

            UpdateTranslation();
        }

        private void OnDestroy()
        {
            if (_initialized && _localizationManager != null)
            {
                _localizationManager.OnLanguageChanged -= OnLanguageChanged;
            }
        }

        private void Init()
        {
            _text = GetComponent<TMP_Text>();
            _key = _text.text;
            _initialized = true;

            if (!string.IsNullOrEmpty(_key))
            {
                _localizationManager.OnLanguageChanged += OnLanguageChanged;
            }
        }
        
        private void UpdateTranslation()
        {
            _text.text = _localizationManager.GetValue(_key);
        }

        public void UpdateTranslation(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                _key = key;
                // A text that started empty subscribes here; removed first so it never subscribes twice.
                _localizationManager.OnLanguageChanged -= OnLanguageChanged;
                _localizationManager.OnLanguageChanged += OnLanguageChanged;
            }

            UpdateTranslation();
        }

        private void OnLanguageChanged(LanguageCode newLang)
        {
            UpdateTranslation();
        }

#if UNITY_EDITOR
        private void OnValidate()
        {
            _text = GetComponent<TMP_Text>();

            if (_text == null)
            {
                DestroyImmediate(this);
            }
        }
#endif
    }
}
