/*
 * Copies the incoming string directly into a text label.
 */
using System;
using MVVM.Adapters.Core;
using TMPro;

namespace MVVM.Adapters.String
{
    [Serializable]
    public class StringToTextAdapter : IAdapter<string>
    {
        public TMP_Text text;

        public void OnValueChanged(string value)
        {
            text.text = value;
        }
    }
}
