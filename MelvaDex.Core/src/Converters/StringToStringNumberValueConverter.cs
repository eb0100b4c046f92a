/*
 * Reformats a calculator result string for display, using the separators of the culture named by
 * the language and country preferences. Text containing "E", the literal "err", or the localized
 * no_zero_dividing message is returned unchanged. Any other text is parsed as a decimal and
 * printed with grouping, keeping as many digits after its separator as the input had.
 */
using System;
using System.Globalization;
using MvvmCross;
using MvvmCross.Converters;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.Converters
{
    public class StringToStringNumberValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Exponent text and the two error texts bypass parsing, because NumberStyles.Number
            // does not allow exponents or letters; the "E" check is ordinal and case-sensitive.
            if (value.IndexOf("E", StringComparison.Ordinal) == -1 && value != "err" && value != Mvx.IoCProvider.Resolve<IResourceService>().GetText("no_zero_dividing"))
            {
                var preferencesService = Mvx.IoCProvider.Resolve<IPreferencesService>();
                var languageId = preferencesService.GetSelectedLanguagePref();
                var countryId = preferencesService.GetSelectedCountryPref();
                if (value.IndexOfAny(new[] { ',', '.' }) != -1) //decimal number
                {
                    // Digit count after the first comma or point: "0.125" gives 3, so "N" prints
                    // exactly three decimals instead of the culture's default.
                    var decimalDigits = value.Split(new[] { ',', '.' })[1].Length;
                    NumberFormatInfo formatNumberInfo = new NumberFormatInfo()
                    {
                        NumberDecimalDigits = decimalDigits,
                        NumberDecimalSeparator = System.Globalization.CultureInfo.GetCultureInfo($"{languageId}-{countryId}").NumberFormat.NumberDecimalSeparator,
                        NumberGroupSeparator = System.Globalization.CultureInfo.GetCultureInfo($"{languageId}-{countryId}").NumberFormat.NumberGroupSeparator
                    };
                    // The input is read with the current thread culture's separators; only the
                    // output uses the selected culture.
                    decimal parsedValue = decimal.Parse(value, NumberStyles.Number);
                    
                    return parsedValue.ToString("N", formatNumberInfo);
                }
                else
                {
                    var formatNumberInfo = new NumberFormatInfo()
                    {
                        NumberGroupSeparator = System.Globalization.CultureInfo.GetCultureInfo($"{languageId}-{countryId}").NumberFormat.NumberGroupSeparator,
                    };
                    decimal parsedValue = decimal.Parse(value, NumberStyles.Number);
                    // Whole numbers get group separators and no decimals, so "1000000" becomes
                    // "1,000,000" with an English group separator.
                    return parsedValue.ToString("N0", formatNumberInfo);
                }
            }
            else
                return value;
        }
    }
}
