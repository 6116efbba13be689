/*
 * Writes a duration, given as a TimeSpan or as whole seconds, into a TextMeshPro label through
 * TextUtils. When a key is set, its localized string is used as a format string with the duration
 * text as argument {0}; without a key the label shows the duration text alone.
 */
using System;
using Localization;
using MVVM.Adapters.Core;
using TMPro;
using UnityEngine;

namespace MVVM.TimeSpan 
{
    [System.Serializable]
    public class TimeSpanToLocalizedTextAdapter : IAdapter<System.TimeSpan>, IAdapter<int>
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private string _key;

        [Inject] private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();
        
        public void OnValueChanged(System.TimeSpan value)
        {
            if(!string.IsNullOrEmpty(_key))
            {
                _text.text = string.Format(_localizationManager.GetValue(_key), TextUtils.TimeSpanToTextLocalized(value));
            }
            else
            {
                _text.text = TextUtils.TimeSpanToTextLocalized(value);
            }
        }

        /// <summary>
        /// Treats the int as seconds and follows the same key rule as the TimeSpan overload.
        /// </summary>
        public void OnValueChanged(int value)
        {
            if (!string.IsNullOrEmpty(_key))
            {
                _text.text = string.Format(_localizationManager.GetValue(_key), TextUtils.SecondsToTextLocalized(value));
            }
            else
            {
                _text.text = TextUtils.SecondsToTextLocalized(value);
            }
        }
    }
}
