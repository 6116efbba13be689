/*
 * Config asset that maps each language to the Addressables reference of its LocalizationAssets
 * asset and lists the languages offered, which by default is English alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Localization
{
    [CreateAssetMenu(fileName = "LocalizationConfig", menuName = "Localization/LocalizationConfig")]
    public class LocalizationConfig : ScriptableObject
    {
        [SerializeField] private string _googleSheetLink;
        [SerializeField] private string _googleSheetUrl;
        [SerializeField] private List<string> _sheetsIds;
        [SerializeField] private LocalizationAssetsData[] _localizationDatas = new LocalizationAssetsData[]{};
        [SerializeField] private LanguageCode[] _availableLanguages =
        {
            LanguageCode.EN
        };
        
        [SerializeField] private string _localizationDataPath = "SO/Localization/Data";
        [SerializeField] private string _addressablesGroupId = "Localization";

        public LanguageCode[] AvailableLanguages => _availableLanguages;
        
        /// <summary>
        /// Linear search in which the first entry with a matching language wins; it returns null
        /// when no entry matches.
        /// </summary>
        public LocalizationAssetsData GetLocalizationAsset(LanguageCode languageCode)
        {
            for (int i = 0; i < _localizationDatas.Length; i++)
            {
                if (_localizationDatas[i].langCode == languageCode)
                {
                    return _localizationDatas[i];
                }
            }

            return null;
        }
    }
}
