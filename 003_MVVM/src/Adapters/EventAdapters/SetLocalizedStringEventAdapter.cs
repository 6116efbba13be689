/*
 * Writes the localized text for a configured key into a TextMeshPro label each time the event
 * fires, looking the key up through a localization service that comes from Locator.
 */
using Localization;
using TMPro;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Adapters.EventAdapters
{
    [System.Serializable]
    public class SetLocalizedStringEventAdapter : Core.IReactiveEventAdapter
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private string _localizationKey;
        
        [Inject] private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();

        public void OnNotify()
        {
            _text.text = _localizationManager.GetValue(_localizationKey);
        }
    }
}
