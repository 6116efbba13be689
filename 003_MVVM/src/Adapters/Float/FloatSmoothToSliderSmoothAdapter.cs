/*
 * Pushes a float into a UI slider, and optionally into a text label, either at once or as a timed
 * tween. OnEnable must run first, because it decides whether to apply the optional limits and
 * whether to write text. Each OnValueChanged cancels any running tween through Dispose before it
 * starts a new one. The new tween runs from the slider's current value, so an interrupted
 * animation continues from where it stopped. The first value, a value marked not smooth, or a zero
 * duration is applied immediately.
 */
using System;
using System.Threading;
using MVVM.Adapters.Core;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using PelvaRel.Utils;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatSmoothToSliderSmoothAdapter : IAdapter<FloatSmoothValueData>, IMonoEnableDisableAdapter<FloatSmoothValueData>, IDisposable
    {
        public float duration = 0.5f;
        public UnityEngine.UI.Slider slider;
        public TMPro.TextMeshProUGUI text;
        public string format = "{0}/{1}";
        public bool useAbbreviation = true;
        public int roundDigits = 0;

        /// <summary>
        /// When this is set, its min and max are copied onto the slider before every update, so the
        /// text's "{1}" part reflects them.
        /// </summary>
        [UnityEngine.Header("Optional:")] public SyncReactiveProperty<MinMaxValue> limits;

        private bool _setLimits;
        private bool _setText;
        /// <summary>
        /// Only checked for null, to mark that a first value has arrived; the tween's start point
        /// is read from slider.value instead.
        /// </summary>
        private float? _startValue;

        /// <summary>
        /// Linked to the slider's destroy token, so the tween also stops if the slider is
        /// destroyed.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public void OnEnable(FloatSmoothValueData value)
        {
            // These flags are cached once here, so assigning text or limits after enabling has no
            // effect until the next OnEnable.
            _setLimits = limits != null && !limits.IsNull();
            _setText = text != null;
        }

        public void OnDisable()
        {
        }

        public void OnValueChanged(FloatSmoothValueData smoothValue)
        {
            float value = smoothValue.value;
            if (_setLimits)
            {
                slider.minValue = limits.Property.Value.min;
                slider.maxValue = limits.Property.Value.max;
            }

            // Cancels the previous tween so two animations never write the slider at once.
            Dispose();
            if (duration > 0 && _startValue != null && smoothValue.smooth)
            {
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(slider.GetCancellationTokenOnDestroy());

                if (_setText)
                {
                    PelvaRel.Utils.AnimationUtils.AnimateValueAsync(slider.value, value, duration,
                        OnValueChangingWithText, _cancellationTokenSource).Forget();
                }
                else
                {
                    PelvaRel.Utils.AnimationUtils.AnimateValueAsync(slider.value, value, duration, OnValueChanging,
                        _cancellationTokenSource).Forget();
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

        private void OnValueChanging(float progress)
        {
            slider.value = progress;
        }

        private void OnValueChangingWithText(float progress)
        {
            slider.value = progress;
            SetText(progress);
        }

        /// <summary>
        /// A negative roundDigits skips rounding. Math.Round uses banker's rounding, so with 0
        /// digits 12.5 becomes 12 and 12.6 becomes 13. With useAbbreviation off and a max of 100,
        /// the default format gives "13/100".
        /// </summary>
        private void SetText(float value)
        {
            if (roundDigits >= 0)
            {
                value = (float)Math.Round(value, roundDigits);
            }

            if (useAbbreviation)
            {
                text.text = string.Format(format, value.ToAbbreviation(),
                    slider.maxValue.ToAbbreviation());
                return;
            }

            text.text = string.Format(format, value, slider.maxValue);
        }

        public void Dispose()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }
    }
}
