using System;
using System.Collections;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace PelvaRel.Utils
{
    /// <summary>
    /// Moves a value from one number to another over duration seconds, reporting it once a frame and ending on the
    /// target exactly. A duration of 0 or less reports the target at once.
    /// </summary>
    public static class AnimationUtils
    {
        /// <summary>
        /// Cancelling the source stops the animation with no further report.
        /// </summary>
        public static UniTask AnimateValueAsync(float from, float to, float duration, Action<float> onValueChanged, CancellationTokenSource cancellationTokenSource)
        {
            return AnimateAsync(duration, t => onValueChanged(t < 1 ? Mathf.Lerp(from, to, t) : to), cancellationTokenSource);
        }

        public static UniTask AnimateValueAsync(int from, int to, float duration, Action<int> onValueChanged, CancellationTokenSource cancellationTokenSource)
        {
            return AnimateAsync(duration, t => onValueChanged(t < 1 ? (int)Math.Round(from + ((double)to - from) * t) : to), cancellationTokenSource);
        }

        public static IEnumerator AnimateValueCoroutine(float from, float to, float duration, Action<float> onValueChanged)
        {
            for (var elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                onValueChanged(Mathf.Lerp(from, to, elapsed / duration));
                yield return null;
            }

            onValueChanged(to);
        }

        /// <summary>
        /// Reports the elapsed share of duration, from 0 up to 1.
        /// </summary>
        private static async UniTask AnimateAsync(float duration, Action<float> onProgress, CancellationTokenSource cancellationTokenSource)
        {
            for (var elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                onProgress(elapsed / duration);
                await UniTask.Yield(PlayerLoopTiming.Update);
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }
            }

            onProgress(1);
        }
    }
}
