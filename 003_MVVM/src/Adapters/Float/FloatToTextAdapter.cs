/*
 * Writes the float into a TextMeshPro text through a format string whose {0} receives the value.
 */
using MVVM.Adapters.Core;
using System;
using TMPro;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToTextAdapter : IAdapter<float>
    {
        public TMP_Text text;
        public string format = "{0}";

        public void OnValueChanged(float value)
        {
            text.text = string.Format(format, value);
        }
    }
}
