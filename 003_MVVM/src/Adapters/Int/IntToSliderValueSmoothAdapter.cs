/*
 * Extends the int slider adapter with a coroutine tween. When notifications are suppressed, it
 * uses the base adapter's immediate path. Otherwise the first value, or a duration of zero or
 * less, is set directly. Later values stop the running coroutine and animate from the slider's
 * current value.
 */
using System;
using PelvaRel.Utils;
using UnityEngine;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToSliderValueSmoothAdapter : IntToSliderValueAdapter
    {
        /// <summary>
        /// FormerlySerializedAs keeps values saved under the old field name "duration" when scenes
        /// and prefabs are loaded.
        /// </summary>
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("duration")]
        private float _duration = 0.5f;

        /// <summary>
        /// Only its null state is read, to tell the first animated update apart from later ones.
        /// </summary>
        private int? _startValue;

        private UnityEngine.Coroutine _coroutine;


        public override void OnValueChanged(int value)
        {
            if (_setValueWithoutNotify)
            {
                // The base adapter sets the value and its text; returning here does not record a
                // start value.
                base.OnValueChanged(value);
                return;
            }

            if (_duration > 0 && _startValue != null)
            {
                StopPlayingCoroutine();
                if (_text != null)
                {
                    // The coroutine is started on the slider, so deactivating the slider's object
                    // stops it.
                    _coroutine = _slider.StartCoroutine(PelvaRel.Utils.AnimationUtils.AnimateValueCoroutine(_slider.value,
                        value, _duration, OnValueChangingWithText));
                }
                else
                {
                    _coroutine = _slider.StartCoroutine(PelvaRel.Utils.AnimationUtils.AnimateValueCoroutine(_slider.value,
                        value, _duration, OnValueChanging));
                }
            }
            else
            {
                if (_text != null)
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
            // Every tween step refreshes the label through the base SetText, using the in-between
            // float value.
            SetText(progress);
        }
    }
}
