/*
 * Drives a slider from an int using a Unity coroutine on the slider, with an optional "value/max"
 * label. OnEnable must run first, because it caches whether the label exists. The first value, or
 * a duration of zero or less, is applied directly. Later values stop any running coroutine and
 * tween from the slider's current value. The label is rewritten on every step.
 */
using System;
using PelvaRel.Utils;
using MVVM.Adapters.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToSliderSmoothAdapter : IAdapter<int>, IMonoEnableDisableAdapter<int>
    {
        public float duration = 0.5f;
        public UnityEngine.UI.Slider slider;
        public TMPro.TextMeshProUGUI text;
        public string format = "{0}/{1}";
        public bool useAbbreviation = true;

        private bool _setText;
        /// <summary>
        /// Only its null state is read, to tell the first value apart from later ones.
        /// </summary>
        private float? _startValue;

        /// <summary>
        /// The running tween is kept so the next animated update can stop it before it starts
        /// another.
        /// </summary>
        private UnityEngine.Coroutine _coroutine;

        public void OnEnable(int value)
        {
            _setText = text != null;
        }

        public void OnDisable()
        {
        }

        public void OnValueChanged(int value)
        {
            if (duration > 0 && _startValue != null)
            {
                StopPlayingCoroutine();

                if (_setText)
                {
                    // The coroutine is hosted on the slider, so it stops if the slider's object is
                    // deactivated or destroyed.
                    _coroutine = slider.StartCoroutine(PelvaRel.Utils.AnimationUtils.AnimateValueCoroutine(slider.value,
                        value, duration, OnValueChangingWithText));
                }
                else
                {
                    _coroutine = slider.StartCoroutine(PelvaRel.Utils.AnimationUtils.AnimateValueCoroutine(slider.value,
                        value, duration, OnValueChanging));
                }

            }
            else
            {
            if (_setText)
            {
                OnValueChangingWithText(value);
            }
            else
            {
                OnValueChanging(value);
            }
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
            // The cast truncates toward zero, so a tween step of 7.8 shows "7" until the value
            // reaches 8.
            SetText((int)progress);
        }

        private void SetText(int value)
        {
            if (useAbbreviation)
            {
                // The default format gives, for example, "7/10", with both parts abbreviated when
                // useAbbreviation is on.
                text.text = string.Format(format, value.ToAbbreviation(), slider.maxValue.ToAbbreviation());
                return;
            }
            text.text = string.Format(format, value, slider.maxValue);
        }
    }
}
