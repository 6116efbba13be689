using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Localization
{
    public class LocalizationAssetsLoaderEditor : ILocalizationLoader
    {
        private readonly LocalizationConfig _localizationConfig;

        public LocalizationAssetsLoaderEditor(LocalizationConfig localizationConfig)
        {
            _localizationConfig = localizationConfig;
        }

        /// <summary>
        /// Returns an empty table, so every key falls back to the missing-translation text.
        /// </summary>
        public async UniTask<Dictionary<string, string>> LoadLocalization(LanguageCode languageCode)
        {
            // Result is discarded; the lookup only runs against the config.
            _localizationConfig.GetLocalizationAsset(languageCode);
            Dictionary<string, string> localizationDataDict = new Dictionary<string, string>();
            await UniTask.CompletedTask;
            return localizationDataDict;

        }

        /// <summary>
        /// Nothing is loaded, so there is nothing to release.
        /// </summary>
        public void UnloadLocalization()
        {
        }
    }
}
