/*
 * Loads a language's table through Addressables at runtime. LoadLocalization finds the language's
 * asset reference in the config, awaits the LocalizationAssets asset, merges its tables into a new
 * dictionary and then releases the reference, so the caller keeps only the dictionary. The editor
 * loader reuses Merge.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Localization
{
    public class LocalizationAssetsLoader : ILocalizationLoader
    {
        private readonly LocalizationConfig _localizationConfig;
        /// <summary>
        /// Set by each load and read by UnloadLocalization; before any load it holds the enum's
        /// first member, RU.
        /// </summary>
        private LanguageCode _loadedLanguage;
        
        public LocalizationAssetsLoader(LocalizationConfig localizationConfig)
        {
            _localizationConfig = localizationConfig;
        }
        
        public async UniTask<Dictionary<string, string>> LoadLocalization(LanguageCode languageCode)
        {
            _loadedLanguage = languageCode;
            // The config needs an entry for this language, since GetLocalizationAsset returns null
            // when it has none.
            var localizationAssetsData = _localizationConfig.GetLocalizationAsset(languageCode);
            var assetHandler = localizationAssetsData.assetRef.LoadAssetAsync<LocalizationAssets>();
            await assetHandler;
            var localizationDataDict = Merge(assetHandler.Result.assets);

            // The release comes after Merge has copied every entry into the new dictionary.
            UnloadLocalization();
            return localizationDataDict;
        }

        /// <summary>
        /// Merges the tables into one key-to-text table.
        /// </summary>
        internal static Dictionary<string, string> Merge(LocalizationAsset[] localizationAssets)
        {
            // Sums the entry counts so the dictionary is sized once; tables of 3 and 5 entries
            // give a capacity of 8.
            var totalCount = 0;
            for (int i = 0; i < localizationAssets.Length; i++)
            {
                totalCount += localizationAssets[i].data.Count;
            }

            var localizationDataDict = new Dictionary<string, string>(totalCount);
            for (int i = 0; i < localizationAssets.Length; i++)
            {
                var data = localizationAssets[i].data;
                for (int j = 0; j < data.Count; j++)
                {
                    var pair = data[j];
                    // Add throws if a key appears twice, whether within one table or across
                    // tables.
                    localizationDataDict.Add(pair.key, pair.value);
                }
            }

            return localizationDataDict;
        }
        
        public void UnloadLocalization()
        {
            _localizationConfig.GetLocalizationAsset(_loadedLanguage).assetRef.ReleaseAsset();
        }
    }
}
