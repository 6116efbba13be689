/*
 * Shows an int in a text label and counts toward each new value after the first one. Each call
 * cancels the previous count through Dispose. The first value is written at once, and every later
 * value animates from the number currently displayed.
 */
using System;
using System.Threading;
using PelvaRel.Utils;
using MVVM.Adapters.Core;
using Cysharp.Threading.Tasks;
using TMPro;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToTextSmoothAdapter : IAdapter<int>, IDisposable
    {
        public float duration = 0.5f;
        public string format = "{0}";

        public TMPro.TMP_Text text;

        private int? _startValue;

        /// <summary>
        /// Updated on each step, so an interrupted count restarts from the visible number.
        /// </summary>
        private int _currentValue;

        private CancellationTokenSource _cancellationTokenSource;

        public void OnValueChanged(int value)
        {
            Dispose();
            // No duration check is made, so every value after the first goes through the tween.
            if (_startValue.HasValue)
            {
                // The linked token also stops the count if the text object is destroyed.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(text.GetCancellationTokenOnDestroy());
                PelvaRel.Utils.AnimationUtils.AnimateValueAsync(_currentValue, value, duration, OnValueChanging,
                    _cancellationTokenSource).Forget();
            }
            else
            {
                OnValueChanging(value);
            }

            _startValue = value;
        }

        private void OnValueChanging(int value)
        {
            _currentValue = value;

            text.text = string.Format(format, value);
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
