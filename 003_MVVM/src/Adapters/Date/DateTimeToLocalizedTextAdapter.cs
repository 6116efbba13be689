/*
 * Shows a date and time inside a localized sentence. The current culture's short date and short
 * time are joined through _dateFormat, and the result is inserted as {0} into the string looked up
 * for _key.
 */
using Localization;
using MVVM.Adapters.Core;
using System;
using System.Globalization;
using TMPro;
using UnityEngine;

namespace MVVM.Adapters.Date
{
    [Serializable]
    public class DateTimeToLocalizedTextAdapter : IAdapter<DateTime>
    {
        [SerializeField]
        private TMP_Text _text;

        [SerializeField]
        private string _key;

        [SerializeField]
        private string _dateFormat = "{0} {1}";

        /// <summary>
        /// Filled from the service locator when the adapter object is constructed.
        /// </summary>
        [Inject]
        private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();

        public void OnValueChanged(DateTime value)
        {
            var localization = _localizationManager.GetValue(_key);
            var format = CultureInfo.CurrentCulture.DateTimeFormat;
            var date = string.Format(_dateFormat, value.ToString(format.ShortDatePattern), value.ToString(format.ShortTimePattern));
            // The localized string needs a {0} placeholder, which receives the combined date and
            // time text.
            _text.text = string.Format(localization, date);
        }
    }
}
