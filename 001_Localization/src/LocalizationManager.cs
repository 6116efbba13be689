/*
 * Holds the active language's key-to-text table and serves lookups from it. Construction stores
 * the loader and the offered languages and makes this object the static Instance that localized
 * text components use. Initialize, given a language or using the last one used, awaits the loader,
 * replaces the whole table, stores the language in PlayerPrefs and raises OnLanguageChanged so
 * subscribers can refresh. Until Initialize completes, the table is empty and every lookup returns
 * the missing-translation text.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Localization
{
    public sealed class LocalizationManager
    {
        public event Action<LanguageCode> OnLanguageChanged;

        /// <summary>
        /// Set by every constructor call, so the most recently built manager is the one components
        /// find.
        /// </summary>
        internal static LocalizationManager Instance { get; private set; }
        public LanguageCode[] AvailableLanguages { get; private set; }

        private const string GAME_LANGUAGE = "game_language";

        private Dictionary<string, string> _data = new Dictionary<string, string>();
        
        private readonly ILocalizationLoader _localizationLoader;
    
        /// <summary>
        /// Format string that takes the key as {0}; returned when a translation is missing or
        /// empty.
        /// </summary>
        private string _noTranslationText = "Translation missing for {0}";
    
        public LocalizationManager(ILocalizationLoader localizationLoader, LanguageCode[] availableLanguages)
        {
            _localizationLoader = localizationLoader;
            AvailableLanguages = availableLanguages;
            Instance = this;
        }
        
        public async UniTask Initialize()
        {
            await Initialize(GetLastUsedLanguage());
        }

        public async UniTask Initialize(LanguageCode languageCode)
        {
            // The table is replaced before SetLanguage raises the event, so handlers read text in
            // the new language.
            _data = await _localizationLoader.LoadLocalization(languageCode);
            SetLanguage(languageCode);
        }

        public LanguageCode GetLastUsedLanguage()
        {
            // When nothing is stored, PlayerPrefs falls back to the system language's enum name;
            // Enum.Parse throws if the stored string is not a LanguageCode name.
            LanguageCode langCode = Enum.Parse<LanguageCode>(PlayerPrefs.GetString(GAME_LANGUAGE, GetSystemLanguageCode().ToString()));

            var isAvailableLanguage = false;

            foreach (var languageCode in AvailableLanguages)
            {
                if (languageCode == langCode)
                {
                    isAvailableLanguage = true;
                    break;
                }
            }

            // Example: on a French system with offered languages {EN, RU}, FR is read, not found,
            // and EN is returned and stored instead.
            if (!isAvailableLanguage)
            {
                langCode = LanguageCode.EN;
                PlayerPrefs.SetString(GAME_LANGUAGE, langCode.ToString());
            }

            return langCode;
        }
        
        private void SetLanguage(LanguageCode langCode)
        {
            PlayerPrefs.SetString(GAME_LANGUAGE, langCode.ToString());
            OnLanguageChanged?.Invoke(langCode);
        }

        public string GetValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            _data.TryGetValue(key, out var text);
            if (string.IsNullOrEmpty(text))
            {
                return string.Format(_noTranslationText, key);
            }

            // Turns each two-character sequence of backslash and n, as written in the tables, into
            // a real line break.
            return text.Replace("\\n", System.Environment.NewLine);
        }
        
        [Obsolete("Use GetValue(string key, params object[] parameters)")]
        public string GetValue(string key, string[] parameters)
        {
            // The cast binds the call to the params overload; passing the string[] unchanged would
            // select this same overload again.
            return GetValue(key, (object[])parameters);
        }
        
        public string GetValue(string key, params object[] parameters)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            _data.TryGetValue(key, out var text);
            if (string.IsNullOrEmpty(text))
            {
                return string.Format(_noTranslationText, key);
            }
            
            // With no arguments the text skips string.Format, so literal braces are kept; the
            // missing-translation text above ignores any arguments.
            if (parameters is { Length: > 0 })
            {
                return string.Format(text.Replace("\\n", System.Environment.NewLine), parameters);
            }

            return text.Replace("\\n", System.Environment.NewLine);
        }
        
        public LanguageCode GetSystemLanguageCode()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian: return LanguageCode.RU;
                case SystemLanguage.English: return LanguageCode.EN;
                case SystemLanguage.Polish: return LanguageCode.PL;
                case SystemLanguage.German: return LanguageCode.DE;
                case SystemLanguage.French: return LanguageCode.FR;
                case SystemLanguage.Spanish: return LanguageCode.ES;
                case SystemLanguage.Japanese: return LanguageCode.JP;
                case SystemLanguage.Korean: return LanguageCode.KO;
                case SystemLanguage.Italian: return LanguageCode.IT;
                // Portuguese maps to PT_BR. PT and TR are never returned here, and any language
                // not listed falls back to EN.
                case SystemLanguage.Portuguese: return LanguageCode.PT_BR;
                case SystemLanguage.Ukrainian: return LanguageCode.UA;

                default: return LanguageCode.EN;
            }
        }

        public bool IsLanguageAvailable(LanguageCode languageCode)
        {
            foreach (var availableLanguage in AvailableLanguages)
            {
                if (availableLanguage == languageCode)
                {
                    return true;
                }
            }
            
            return false;
        }
    }
}
