/*
 * Writes an int into a text label through a composite format string, such as "{0}" or "Lv. {0}".
 */
using System;
using MVVM.Adapters.Core;
using TMPro;
using UnityEngine;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToTextAdapter : IAdapter<int>
    {
        public string format = "{0}";
        public TMPro.TMP_Text text;

        public void OnValueChanged(int value)
        {
            text.text = string.Format(format, value);
        }
    }
}
