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
        /// Returns the same table as the runtime loader, read from the asset as the editor loads it.
        /// </summary>
        public async UniTask<Dictionary<string, string>> LoadLocalization(LanguageCode languageCode)
        {
            var localizationAssets = (LocalizationAssets)_localizationConfig.GetLocalizationAsset(languageCode).assetRef.editorAsset;
            Dictionary<string, string> localizationDataDict = LocalizationAssetsLoader.Merge(localizationAssets.assets);
            await UniTask.CompletedTask;
            return localizationDataDict;

        }

        /// <summary>
        /// The editor loads the asset without Addressables, so there is nothing to release.
        /// </summary>
        public void UnloadLocalization()
        {
        }
    }
}
