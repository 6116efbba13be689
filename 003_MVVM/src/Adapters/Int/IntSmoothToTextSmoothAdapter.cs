/*
 * Shows an int in a text label, either immediately or by counting toward it over a duration. Each
 * call cancels any running count through Dispose. The first value, or a value not marked smooth,
 * is written at once. Later smooth values animate from the number currently shown, which every
 * step updates.
 */
using System;
using System.Threading;
using MVVM.Adapters.Core;
using UnityEngine;
using TMPro;
using Cysharp.Threading.Tasks;
using PelvaRel.Utils;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntSmoothToTextSmoothAdapter : IAdapter<IntSmoothValueData>, IDisposable
    {
        public TMPro.TMP_Text text;

        public float duration = 0.5f;
        public string format = "{0}";
        public bool useAbbreviation = true;

        /// <summary>
        /// Only its presence matters: it marks that a first value has been shown.
        /// </summary>
        private int? _startValue;

        /// <summary>
        /// Holds the number currently on screen, so a count that is cut short resumes from the
        /// visible number, not from the old target.
        /// </summary>
        private int _currentValue;

        private CancellationTokenSource _cancellationTokenSource;

        public void OnValueChanged(IntSmoothValueData data)
        {
            int newValue = data.value;
            
            Dispose();
            if (_startValue.HasValue&&data.smooth)
            {
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(text.GetCancellationTokenOnDestroy());
                // There is no duration check here; duration is passed through as configured.
                PelvaRel.Utils.AnimationUtils.AnimateValueAsync(_currentValue, newValue, duration, OnValueChanging, _cancellationTokenSource).Forget();
            }
            else
            {
                OnValueChanging(newValue);
            }
            
            _startValue = newValue;
        }

        private void OnValueChanging(int value)
        {
            _currentValue = value;
            SetText(value);
        }

        private void SetText(int value)
        {
            if (useAbbreviation)
            {
                // An empty or null format shows the bare abbreviation; otherwise the abbreviation
                // fills "{0}".
                text.text = string.IsNullOrEmpty(format)
                    ? value.ToAbbreviation()
                    : string.Format(format, value.ToAbbreviation());
                return; 
            }
            
            text.text = string.IsNullOrEmpty(format) ? value.ToString() : string.Format(format, value);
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
