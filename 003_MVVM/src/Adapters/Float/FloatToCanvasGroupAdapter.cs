/*
 * Writes each incoming float straight to the base canvas group's alpha, with no animation.
 */
using System;
using MVVM.Adapters.Base;
using UnityEngine;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToCanvasGroupAdapter : ValueToCanvasGroupAdapter<float>
    {
        public override void OnValueChanged(float value)
        {
            _canvasGroup.alpha = value;
        }
    }
}
