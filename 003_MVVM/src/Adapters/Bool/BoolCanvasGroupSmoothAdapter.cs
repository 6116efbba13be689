/*
 * Fades a CanvasGroup's alpha to 1 for true and 0 for false. The first value, and any value when
 * duration is not positive, is applied at once. Later values start an async animation from the
 * current alpha, which is cancelled when a new value arrives, when Dispose is called, or when the
 * CanvasGroup is destroyed.
 */
using Cysharp.Threading.Tasks;
using PelvaRel.Utils;
using MVVM.Adapters.Core;
using System;
using System.Threading;
using UnityEngine;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolCanvasGroupSmoothAdapter : IAdapter<bool>, IDisposable
    {
        public CanvasGroup canvasGroup;
        public float duration = 0.5f;

        /// <summary>
        /// Stays null until the first value arrives, which is what makes the first call snap
        /// instead of fade.
        /// </summary>
        private bool? _startValue;
        private CancellationTokenSource _cancellationTokenSource;

        public void OnValueChanged(bool value)
        {
            var endValue = value ? 1f : 0f;
            // Cancels a fade that is still running before a new fade starts or alpha is set
            // directly.
            Dispose();
            if (duration > 0 && _startValue != null)
            {
                // Linking to the destroy token also stops the fade if the CanvasGroup's object
                // goes away.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(canvasGroup.GetCancellationTokenOnDestroy());

                // Starting from the current alpha lets an interrupted fade continue from where it
                // was, e.g. a fade toward 1 cut at 0.4 by a false value goes from 0.4 down to 0.
                AnimationUtils.AnimateValueAsync(canvasGroup.alpha, endValue, duration, OnValueChanging, _cancellationTokenSource).Forget();
            }
            else
            {
                canvasGroup.alpha = endValue;
            }
            
            _startValue = value;
        }

        private void OnValueChanging(float progress)
        {
            canvasGroup.alpha = progress;
        }

        /// <summary>
        /// Safe to call repeatedly. It cancels the token and disposes the source.
        /// </summary>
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
