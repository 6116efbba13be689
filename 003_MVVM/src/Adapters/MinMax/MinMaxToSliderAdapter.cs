/*
 * Copies a MinMaxValue onto a slider's range, setting the minimum first and then the maximum, and
 * leaves the slider's value alone.
 */
using System;
using MVVM.Adapters.Core;
using MVVM.Adapters.Float;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.MinMax
{
    [Serializable]
    public class MinMaxToSliderAdapter : IAdapter<MinMaxValue>
    {
        [UnityEngine.SerializeField] private UnityEngine.UI.Slider _slider;

        public void OnValueChanged(MinMaxValue value)
        {
            _slider.minValue = value.min;
            _slider.maxValue = value.max;
        }
    }
}
