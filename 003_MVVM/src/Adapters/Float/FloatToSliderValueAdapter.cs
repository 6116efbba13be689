/*
 * Sets the inherited Slider to a float and refreshes its optional label, rounded by _roundDigits,
 * either quietly or raising the slider's onValueChanged.
 */
using MVVM.Adapters.Base;
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToSliderValueAdapter : ValueToSliderAdapter <float>
    {
        [SerializeField, FormerlySerializedAs("roundDigits")]
        protected int _roundDigits;

        public override void OnValueChanged(float value)
        {
            // Sets the value without raising the slider's onValueChanged; the text still follows it.
            if (_setValueWithoutNotify)
            {
                _slider.SetValueWithoutNotify(value);
                if (_text != null)
                    SetText(value, _roundDigits);
                return;
            }
            
            // Assigning value notifies the slider's onValueChanged listeners when the value
            // actually changes.
            _slider.value = value;
            if (_text != null)
                SetText(value, _roundDigits);
        }
    }
}
