/*
 * Swaps an image's sprite with alpha fades run as coroutines on the image. A null value fades the
 * current sprite out but leaves it assigned. A non-null value is assigned at once while alpha
 * rises to 1. Every call stops the fade in progress first. The RGB parts come from a color cached
 * on first use.
 */
using System;
using PelvaRel.Utils;
using MVVM.Adapters.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Sprite
{
    [Serializable]
    public class SpriteToImageSmoothAdapter : IAdapter<UnityEngine.Sprite>
    {
        [UnityEngine.Tooltip("Fade duration")] public float duration = 0.5f;

        [UnityEngine.Tooltip("Duration of fade when value is null")] public float durationWhenNull = 0.5f;

        [UnityEngine.Tooltip("Reset alpha to 0 when start fade")]
        public bool resetAlpha;

        public UnityEngine.UI.Image image;
        public bool setNativeSize;

        /// <summary>
        /// Cached RGB plus the alpha currently being written, so each fade step changes only the
        /// alpha channel.
        /// </summary>
        private UnityEngine.Color _color;

        private UnityEngine.Coroutine _coroutine;

        public void OnValueChanged(UnityEngine.Sprite value)
        {
            // The cache counts as empty while it equals transparent black, so an image that starts
            // fully transparent black is re-read on each call.
            if (_color == default(UnityEngine.Color) )
            {
                _color = image.color;
            }

            // A running fade is stopped first on every path, so two writers never set alpha at once.
            StopPlayingCoroutine();
            
            // When there is neither an old nor a new sprite, there is nothing to fade, so the
            // image is simply hidden.
            if (image.sprite == null && value == null)
            {
                OnAlphaChanged(0);
                return;
            }

            if (value == null)
            {
                // The old sprite stays assigned during the fade, so it remains visible while it
                // disappears.
                if (durationWhenNull > 0)
                {
                    _coroutine = image.StartCoroutine(PelvaRel.Utils.AnimationUtils.AnimateValueCoroutine(image.color.a, 0, durationWhenNull, OnAlphaChanged));
                    return;
                }
            
                OnAlphaChanged(0);
                return;
            }
        
            if (duration > 0)
            {
                // Alpha is reset before the coroutine reads image.color.a, so the fade starts from
                // 0 instead of the current alpha.
                if (resetAlpha)
                {
                    OnAlphaChanged(0);
                }

                _coroutine = image.StartCoroutine(PelvaRel.Utils.AnimationUtils.AnimateValueCoroutine(image.color.a, 1,
                    duration, OnAlphaChanged));
            }
            else
            {
                OnAlphaChanged(1);
            }

            // The sprite is swapped at once rather than after a fade-out, so the new image appears
            // under the rising alpha.
            image.sprite = value;

            if (setNativeSize && value != null)
            {
                image.SetNativeSize();
            }
        }

        private void OnAlphaChanged(float value)
        {
            _color.a = value;
            image.color = _color;
        }

        private void StopPlayingCoroutine()
        {
            if (_coroutine != null)
            {
                image.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }
    }
}
