/*
 * Moves a Slider to a float, animating from the slider's current value over duration with a
 * coroutine run on the slider, and can also keep a value/maximum label in step. OnEnable has to
 * run first to cache whether limits and a label are present. The first value, and any value when
 * duration is not positive, is applied at once.
 */
using PelvaRel.Utils;
using MVVM.Adapters.Core;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToSliderSmoothAdapter : IAdapter<float>, IMonoEnableDisableAdapter<float>
    {
        public Slider slider;
        public TextMeshProUGUI text;
        public int roundDigits;
        public string format = "{0}/{1}";

        public bool useAbbreviation = true;
        public float duration = 0.5f;

        [Header("Optional:")]
        public SyncReactiveProperty<MinMaxValue> limits;
        private bool _setLimits;
        private bool _setText;
        /// <summary>
        /// Null until the first value arrives, so the initial value is applied directly instead of
        /// animating from the slider's default.
        /// </summary>
        private float? _startValue;
        /// <summary>
        /// Handle of the running animation, kept so a new value can stop it before starting
        /// another.
        /// </summary>
        private Coroutine _coroutine;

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

            if (duration > 0 && _startValue != null)
            {
                // Stopping first keeps two coroutines from writing slider.value together; the new
                // one starts wherever the old one left the slider.
                StopPlayingCoroutine();
                // The callback is chosen once per animation, so when there is no label the frames
                // skip SetText entirely.
                if (_setText)
                    _coroutine = slider.StartCoroutine(AnimationUtils.AnimateValueCoroutine(slider.value, value, duration, OnValueChangingWithText));
                else
                    _coroutine = slider.StartCoroutine(AnimationUtils.AnimateValueCoroutine(slider.value, value, duration, OnValueChanging));
            }
            else
            {
                if (_setText)
                    OnValueChangingWithText(value);
                else
                    OnValueChanging(value);
            }

            _startValue = value;
        }

        private void StopPlayingCoroutine()
        {
            if (_coroutine != null)
            {
                slider.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        private void OnValueChanging(float progress)
        {
            slider.value = progress;
        }

        private void OnValueChangingWithText(float progress)
        {
            slider.value = progress;
            // The label is rebuilt from each animated value, so it steps through the intermediate
            // numbers while the bar moves.
            SetText(progress);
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
