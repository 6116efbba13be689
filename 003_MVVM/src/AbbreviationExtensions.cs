/*
 * Turns ints and floats into short strings with a B, M or K suffix. The scaled value is rounded to
 * a number of digits that depends on the suffix, taken from the given settings or from shared
 * defaults when none are given. The int overload casts to float and delegates, and the largest
 * unit is tested first.
 */
using System;
using System.Globalization;

public static class AbbreviationExtensions
{
    private const float BILLION = 1e9F;
    private const float MILLION = 1e6F;
    private const float THOUSAND = 1000;
    
    private static readonly AbbreviationSettings _defaultSettings = new AbbreviationSettings()
    {
        BillionRoundDigits = 3,
        MillionRoundDigits = 2,
        ThousandRoundDigits = 2
    }; 
    
    [Serializable]
    public class AbbreviationSettings
    {
        public int BillionRoundDigits = 3;
        public int MillionRoundDigits = 2;
        public int ThousandRoundDigits = 2;
    }

    public static string ToAbbreviation(this int value, AbbreviationSettings settings = null,  float minimalThousandValue = 100)
    {
        return ToAbbreviation((float)value, settings, minimalThousandValue);
    }

    public static string ToAbbreviation(this float value, AbbreviationSettings settings = null, float minimalThousandValue = 100)
    {
        if (settings == null)
        {
            settings = _defaultSettings;
        }
        
        // Negative values pass no threshold and fall through to plain ToString. For example,
        // 1234567 skips this branch and becomes 1.234567 millions, which rounds to two digits as
        // "1.23M".
        if (value / BILLION >= 1)
        {
            float num = MathF.Round(value / BILLION, settings.BillionRoundDigits);
            return num.ToString(CultureInfo.InvariantCulture) + "B";
        }
        
        if (value / MILLION >= 1) 
        {
            float num = MathF.Round(value / MILLION, settings.MillionRoundDigits);
            return num.ToString(CultureInfo.InvariantCulture) + "M";
        }

        // K needs at least minimalThousandValue thousands, so with the default of 100, 50000
        // prints "50000" and 250000 prints "250K".
        if (value / THOUSAND >= minimalThousandValue)
        {
            return MathF.Round(value / THOUSAND, settings.ThousandRoundDigits).ToString(CultureInfo.InvariantCulture) + "K";
        }
        return value.ToString();
    }
}
