/*
 * Shows a float count of seconds as localized time text; the int cast truncates, so 59.9 becomes
 * 59.
 */
using MVVM.Adapters.Core;
using System;
using TMPro;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToTimeTextAdapter : IAdapter<float>
    {
        public TMP_Text text;

        public void OnValueChanged(float value)
        {
            text.text = TextUtils.SecondsToTextLocalized((int)value);
        }
    }
}
