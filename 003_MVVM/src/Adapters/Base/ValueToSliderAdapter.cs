/*
 * Base for adapters that drive a UI Slider plus an optional label. Subclasses implement
 * OnValueChanged and call SetText, which builds the label from the value and the slider's current
 * maxValue.
 */
using MVVM.Adapters.Core;
using System; 
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace MVVM.Adapters.Base
{
    public abstract class ValueToSliderAdapter<T> : IAdapter<T>
    {
        [SerializeField, FormerlySerializedAs("slider")]
        protected Slider _slider;

        [SerializeField]
        protected bool _setValueWithoutNotify;

        [SerializeField, FormerlySerializedAs("text")]
        protected TextMeshProUGUI _text;

        /// <summary>
        /// The value fills {0} and the slider's maxValue fills {1}, so the default format produces
        /// a label such as 3/10.
        /// </summary>
        [SerializeField, FormerlySerializedAs("format")]
        protected string _format = "{0}/{1}";

        [SerializeField, FormerlySerializedAs("useAbbreviation")]
        protected bool _useAbbreviation = true;

        public abstract void OnValueChanged(T value);

        protected void SetText(float value, int roundDigits = -1)
        {
            // A negative roundDigits leaves the value unrounded; with 2, a value of 3.456 is shown
            // as 3.46.
            if (roundDigits >= 0)
                value = MathF.Round(value, roundDigits);
            // When enabled, both the value and the maximum are passed through the same
            // ToAbbreviation extension before formatting.
            if (_useAbbreviation)
                _text.text = string.Format(_format, value.ToAbbreviation(), _slider.maxValue.ToAbbreviation());
            else
                _text.text = string.Format(_format, value, _slider.maxValue);
        }
    }
}
