/*
 * Asset grouping several LocalizationAsset tables for one language, which the loaders merge into
 * one table.
 */
using UnityEngine;

namespace Localization
{
    [CreateAssetMenu(fileName = "LocalizationAssets", menuName = "Localization/LocalizationAssets")]
    public class LocalizationAssets : ScriptableObject
    {
        public LanguageCode langCode;
        public LocalizationAsset[] assets = new LocalizationAsset[0];
    }
}
