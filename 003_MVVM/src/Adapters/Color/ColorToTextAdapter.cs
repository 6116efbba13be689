/*
 * Applies each incoming color to a TextMeshPro text component's color property with no blending or
 * conversion.
 */
using MVVM.Adapters.Core;
using System;
using TMPro;

namespace MVVM.Adapters.Color
{
    [Serializable]
    public class ColorToTextAdapter : IAdapter<UnityEngine.Color>
    {
        public TMP_Text text;

        public void OnValueChanged(UnityEngine.Color value)
        {
            text.color = value;
        }
    }
}
