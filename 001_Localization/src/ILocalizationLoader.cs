/*
 * Contract for loading one language's key-to-text table asynchronously and releasing what loading
 * held.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Localization
{
    public interface ILocalizationLoader
    {
        UniTask<Dictionary<string, string>> LoadLocalization(LanguageCode languageCode);
        void UnloadLocalization();
    }
}
