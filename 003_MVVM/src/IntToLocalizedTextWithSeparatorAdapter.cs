/*
 * Writes an int into a TextMeshPro text by filling a localized format string, looked up by key,
 * with the number formatted using a configurable group separator.
 */
using System.Globalization;
using Localization;
using MVVM.Adapters.Core;
using ServiceLocator;
using TMPro;
using UnityEngine;

[System.Serializable]
public class IntToLocalizedTextWithSeparatorAdapter : IAdapter<int>
{
    public TMP_Text _text;
    
    public string _localizationKey = "";
    public string _separator = " ";
    public string _toStringFormat = "n0";

    [Inject]
    private readonly LocalizationManager _localizationManager = Locator.GetService<LocalizationManager>();
    
    public void OnValueChanged(int value)
    {
        // A new NumberFormatInfo is culture-independent with only the group separator changed, so
        // 1234567 with "n0" and " " gives "1 234 567".
        NumberFormatInfo numberFormatInfo = new NumberFormatInfo() { NumberGroupSeparator = _separator };

        _text.text = string.Format(_localizationManager.GetValue(_localizationKey), value.ToString(_toStringFormat, numberFormatInfo));
    }
}
