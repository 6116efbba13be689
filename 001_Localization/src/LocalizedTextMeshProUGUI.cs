/*
 * TextMeshPro UI text that shows the translation of a serialized key and refreshes it whenever the
 * manager raises OnLanguageChanged. Awake and any later SetLocalizeKey subscribe to the static
 * manager Instance and fill in the text at once, and OnDestroy unsubscribes. Because of
 * ExecuteAlways, Awake also runs in the editor.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace Localization
{
    [ExecuteAlways]
    [AddComponentMenu("UI/TextMeshPro - Localized Text (UI)")]
    [DisallowMultipleComponent]
    public class LocalizedTextMeshProUGUI : TextMeshProUGUI
    {
        [SerializeField] private string _localizeKey;
        private LocalizationManager _localizationManager;
        /// <summary>
        /// True only while a non-empty key and a manager were both present at the last Initialize;
        /// it guards every later use of the manager.
        /// </summary>
        private bool _initialized = false;

        protected override void Awake()
        {
            Initialize();
            
            base.Awake();
        }

        private void Initialize()
        {
            // An empty key, or no manager yet (as in the editor outside play mode), leaves the
            // component unsubscribed and its text unchanged.
            _initialized = !string.IsNullOrEmpty(_localizeKey) && LocalizationManager.Instance != null;
            _localizationManager = LocalizationManager.Instance;


            if (_initialized)
            {
                // Removed first, so a key set before Awake leaves one handler once Awake runs.
                _localizationManager.OnLanguageChanged -= OnLanguageChanged;
                _localizationManager.OnLanguageChanged += OnLanguageChanged;
                text = _localizationManager.GetValue(_localizeKey);
            }
        }

        private void OnLanguageChanged(LanguageCode newLang)
        {
            if (_initialized)
            {
                text = _localizationManager.GetValue(_localizeKey);
            }
        }

        /// <summary>
        /// The guard keeps a component that never subscribed from touching the manager.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_initialized && _localizationManager != null)
            {
                _localizationManager.OnLanguageChanged -= OnLanguageChanged;
            }
        }

        /// <summary>
        /// Unsubscribes based on the old state before Initialize checks the new key; an empty key
        /// leaves the text unchanged and the component unsubscribed.
        /// </summary>
        public void SetLocalizeKey(string localizeKey)
        {
            if (_initialized)
            {
                _localizationManager.OnLanguageChanged -= OnLanguageChanged;
            }

            _localizeKey = localizeKey;

            Initialize();
        }
    }
}
