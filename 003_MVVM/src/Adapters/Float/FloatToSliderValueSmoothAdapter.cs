/*
 * Adds an animated move over _duration, run as a coroutine on the slider, to the slider value
 * adapter. Quiet updates, the first value, a non-positive duration, and values at or above the
 * slider maximum are applied at once; any other value animates from the slider's current value.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using PelvaRel.Utils;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToSliderValueSmoothAdapter : FloatToSliderValueAdapter
    {
        [SerializeField, FormerlySerializedAs("duration")]
        private float _duration = 0.5f;

        private float? _startValue;
        private Coroutine _coroutine;

        public override void OnValueChanged(float value)
        {
            if (_setValueWithoutNotify)
            {
                // The quiet path goes straight to the base class, skipping the animation and
                // leaving _startValue unchanged.
                base.OnValueChanged(value);
                return;
            }
            
            // For example, with maxValue 10 a value of 10 snaps straight to the end while a value
            // of 7 animates.
            if (_duration > 0f && _startValue != null && value < _slider.maxValue)
            {
                StopPlayingCoroutine();
                if (_text != null)
                    _coroutine = _slider.StartCoroutine(AnimationUtils.AnimateValueCoroutine(_slider.value, value, _duration, OnValueChangingWithText));
                else
                    _coroutine = _slider.StartCoroutine(AnimationUtils.AnimateValueCoroutine(_slider.value, value, _duration, OnValueChanging));
            }
            else
            {
                // Stops any running animation so it cannot overwrite the value that is about to be
                // set.
                StopPlayingCoroutine();
                if (_text != null)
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
                _slider.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        private void OnValueChanging(float progress)
        {
            _slider.value = progress;
        }

        private void OnValueChangingWithText(float progress)
        {
            _slider.value = progress;
            SetText(progress, _roundDigits);
        }
    }
}
