/*
 * Formats an int with a custom digit-group separator before placing it into the outer format
 * string.
 */
using System;
using System.Globalization;
using MVVM.Adapters.Core;
using TMPro;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToTextWithSeparatorAdapter : IAdapter<int>
    {
        public string _format = "{0}";
        public string _separator = " ";
        public string _toStringFormat = "n0";

        public TMP_Text _text;

        public void OnValueChanged(int value)
        {
            // A new NumberFormatInfo is built on each call. With "n0" and a space, 1234567 becomes
            // "1 234 567", with no decimal places.
            NumberFormatInfo provider = new NumberFormatInfo() {NumberGroupSeparator = _separator};
            _text.text = string.Format(_format, value.ToString(_toStringFormat, provider));
        }
    }
}
