/*
 * Shared types: the supported language codes, a config entry pairing a language with an
 * Addressables reference, and one serializable table entry.
 */
using System;
using UnityEngine.AddressableAssets;

namespace Localization
{
    public enum LanguageCode
    {
        /// <summary>
        /// RU comes first, so it is the default value of any LanguageCode that is not set.
        /// </summary>
        RU, EN, PL, DE, FR, ES, JP, KO, IT, PT, PT_BR, UA, TR
    }

    [Serializable]
    public class LocalizationAssetsData
    {
        public LanguageCode langCode;
        public AssetReference assetRef;
    }

    /// <summary>
    /// One entry of a LocalizationAsset table.
    /// </summary>
    [Serializable]
    public class KeyValuePair
    {
        public string key;
        public string value;
    }
} 
