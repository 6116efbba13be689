/*
 * Treats the int as a number of seconds and writes the localized text that
 * TextUtils.SecondsToTextLocalized returns.
 */
using System;
using MVVM.Adapters.Core;
using TMPro;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToTimeTextAdapter : IAdapter<int>
    {
        public TMPro.TMP_Text text;

        public void OnValueChanged(int value)
        {
            text.text = TextUtils.SecondsToTextLocalized(value);
        }
    }
}
