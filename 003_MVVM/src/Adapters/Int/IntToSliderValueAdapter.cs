/*
 * Sets the base slider's value from an int, and refreshes its label when a text component is
 * assigned.
 */
using System;
using MVVM.Adapters.Base;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToSliderValueAdapter : ValueToSliderAdapter<int>
    {
        public override void OnValueChanged(int value)
        {
            // SetValueWithoutNotify updates the slider without invoking its onValueChanged
            // listeners, which prevents a feedback loop back into the bound property.
            if (_setValueWithoutNotify)
            {
                _slider.SetValueWithoutNotify(value);
            }
            else
            {
                _slider.value = value;
            }

            if (_text != null)
            {
                SetText(value);
            }
        }
    }
}
