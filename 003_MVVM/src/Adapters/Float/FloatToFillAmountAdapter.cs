/*
 * Sets an image's fill amount from a float. With reversed set, v maps to 1 - v, so 0.25 fills
 * 0.75.
 */
using System;
using MVVM.Adapters.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToFillAmountAdapter : IAdapter<float>
    {
        public UnityEngine.UI.Image image;
        public bool reversed = false;

        public void OnValueChanged(float value)
        {
            image.fillAmount = reversed ? 1 - value : value;
        }
    }
}
