/*
 * Copies each incoming color straight onto a UI Image's color, replacing the tint it had before.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Color
{
    [Serializable]
    public class ColorToImageAdapter : IAdapter<UnityEngine.Color>
    {
        public Image image;

        public void OnValueChanged(UnityEngine.Color value)
        {
            image.color = value;
        }
    }
}
