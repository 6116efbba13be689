/*
 * Tweens a canvas group's alpha toward each new float. Each call first cancels any running tween
 * through Dispose. The very first value, or a duration of zero or less, sets alpha directly. Later
 * values animate from the current alpha over the configured duration.
 */
using System;
using System.Threading;
using MVVM.Adapters.Core;
using UnityEngine;
using Cysharp.Threading.Tasks;
using PelvaRel.Utils;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToCanvasGroupSmoothAdapter : IAdapter<float>, IDisposable
    {
        public float duration = 0.5f;
        public UnityEngine.CanvasGroup canvasGroup;

        /// <summary>
        /// Only its null state is used, to tell the first value apart from later ones.
        /// </summary>
        private float? _startValue;

        private CancellationTokenSource _cancellationTokenSource;

        public void OnValueChanged(float value)
        {
            Dispose();
            if (duration > 0 && _startValue != null)
            {
                // The linked token also ends the tween when the canvas group's object is
                // destroyed.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(canvasGroup.GetCancellationTokenOnDestroy());
                PelvaRel.Utils.AnimationUtils.AnimateValueAsync(canvasGroup.alpha, value, duration, OnValueChanging,
                    _cancellationTokenSource).Forget();
            }
            else
            {
                canvasGroup.alpha = value;
            }

            _startValue = value;
        }

        private void OnValueChanging(float progress)
        {
            canvasGroup.alpha = progress;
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
