/*
 * Sets a Slider to a float and can also write a value/maximum label. OnEnable caches whether
 * limits and a label are set, so OnValueChanged relies on it being called first; before that, both
 * flags are false and only the slider value is written.
 */
using MVVM.Adapters.Core;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToSliderAdapter : IAdapter<float>, IMonoEnableDisableAdapter<float>
    {
        public Slider slider;
        public TextMeshProUGUI text;
        /// <summary>
        /// Defaults to 0, which rounds the label to whole numbers (2.6 shows as 3); a negative
        /// value turns rounding off.
        /// </summary>
        public int roundDigits;
        public string format = "{0}/{1}";
        public bool useAbbreviation = true;

        [Header("Optional:")]
        public SyncReactiveProperty<MinMaxValue> limits;
        private bool _setLimits;
        private bool _setText;

        public void OnEnable(float value)
        {
            _setLimits = limits != null && !limits.IsNull();
            _setText = text != null;
        }

        public void OnDisable()
        {
        }

        public void OnValueChanged(float value)
        {
            if (_setLimits)
            {
                slider.minValue = limits.Property.Value.min;
                slider.maxValue = limits.Property.Value.max;
            }

            slider.value = value;
            if (_setText)
                SetText(value);
        }
        
        private void SetText(float value)
        {
            if (roundDigits >= 0)
                value = MathF.Round(value, roundDigits);
            if (useAbbreviation)
                text.text = string.Format(format, value.ToAbbreviation(), slider.maxValue.ToAbbreviation());
            else
                text.text = string.Format(format, value, slider.maxValue);
        }
    }
}
