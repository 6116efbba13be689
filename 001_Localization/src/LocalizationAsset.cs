/*
 * Asset holding one language's key-to-text table, stored as a serialized list of entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    [CreateAssetMenu(fileName = "LocalizationAsset", menuName = "Localization/LocalizationAsset")]
    public class LocalizationAsset : ScriptableObject
    {
        public LanguageCode langCode;
        public List<KeyValuePair> data;
    }
}
