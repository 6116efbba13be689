/*
 * Registers with the service locator a manager that loads through Addressables and offers the
 * config's languages; Initialize must still be awaited before lookups return translations.
 */
using ServiceLocator.Core;
using UnityEngine;

public class LocalizationRegistrator : BaseMonoServicesRegistrator
{
    [SerializeField] private Localization.LocalizationConfig _localizationConfig;
    
    public override void Register()
    {
        Locator.Register(new Localization.LocalizationManager(new Localization.LocalizationAssetsLoader(_localizationConfig), _localizationConfig.AvailableLanguages));
    }
}
