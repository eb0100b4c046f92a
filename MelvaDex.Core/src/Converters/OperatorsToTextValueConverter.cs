/*
 * Builds the display text of a calculator expression from its Node list by joining each node's
 * text with no separator. Nodes for add, subtract, divide and multiply are copied unchanged. Other
 * nodes are parsed as decimals and printed again with the decimal and group separators of the
 * culture named by the language and country preferences. A Pi node that contains a separator, and
 * a percent node that contains none, are copied without parsing.
 */
using System;
using System.Globalization;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewModels.Tools.Calculator;

namespace MelvaDex.Core.Converters
{
    public class OperatorsToTextValueConverter : MvxValueConverter<MvxObservableCollection<Node>, string>
    {
        protected override string Convert(MvxObservableCollection<Node> value, Type targetType, object parameter, CultureInfo culture)
        {
            var converted = "";
            foreach(Node node in value)
            {
                var symbol = node.Symbol;
                // Any symbol other than the four arithmetic operators counts as a number-like node
                // and is formatted here; the operators take the else branch.
                if(!symbol.Equals(Symbols.Add) && !symbol.Equals(Symbols.Sub) && !symbol.Equals(Symbols.Div) && !symbol.Equals(Symbols.Mul))
                {
                    var nodeValue = node.Value;
                    // The preferences are read from the IoC container for each non-operator node,
                    // so the current language and country apply on every conversion.
                    var preferencesService = Mvx.IoCProvider.Resolve<IPreferencesService>();
                    var languageId = preferencesService.GetSelectedLanguagePref();
                    var countryId = preferencesService.GetSelectedCountryPref();
                    // A comma or a point marks a decimal number; the digits after it are counted
                    // so that formatting neither rounds nor pads them.
                    if (nodeValue.IndexOfAny(new []{',', '.'}) != -1)
                    {
                        // A Pi node carries its own text and is appended without parsing.
                        if (!symbol.Equals(Symbols.Pi))
                        {
                            var selectedCulture = System.Globalization.CultureInfo.GetCultureInfo($"{languageId}-{countryId}");
                            // Counts the characters after the first separator: "12.50" splits into
                            // "12" and "50", which gives 2 digits, and "3." gives 0.
                            var decimalDigits = nodeValue.Split(new[] { ',', '.' })[1].Length;
                            // Only the separators and the digit count come from the selected
                            // culture; the other fields of a new NumberFormatInfo keep their
                            // invariant defaults.
                            NumberFormatInfo formatNumberInfo = new NumberFormatInfo()
                            {
                                NumberDecimalDigits = decimalDigits,
                                NumberDecimalSeparator = selectedCulture.NumberFormat.NumberDecimalSeparator,
                                NumberGroupSeparator = selectedCulture.NumberFormat.NumberGroupSeparator
                            };
                            // Parsing reads separators from the current thread culture through
                            // NumberStyles.Number, while the output uses the selected culture.
                            decimal parsedValue = decimal.Parse(nodeValue, NumberStyles.Number);
                            // "N" adds grouping. If the current culture reads "1234.5" as 1234.5
                            // and the selected culture is de-DE, the text becomes "1.234,5".
                            converted += parsedValue.ToString("N", formatNumberInfo);
                            // "3." formats as "3" when there are 0 digits, so the separator is
                            // added again to keep the trailing point in the shown text.
                            if (decimalDigits == 0)
                                converted += selectedCulture.NumberFormat.NumberDecimalSeparator;
                        }
                        else
                            converted += nodeValue;
                    }
                    else
                    {
                        // Whole numbers need only the group separator, because "N0" prints no
                        // decimals.
                        var formatNumberInfo = new NumberFormatInfo()
                        {
                            NumberGroupSeparator = System.Globalization.CultureInfo.GetCultureInfo($"{languageId}-{countryId}").NumberFormat.NumberGroupSeparator,
                        };
                        // A percent node without a separator is copied as it is.
                        if (!symbol.Equals(Symbols.Percent))
                        {
                            decimal parsedValue = decimal.Parse(nodeValue, NumberStyles.Number);
                            // Under an English group separator, 1234567 prints as "1,234,567".
                            converted += parsedValue.ToString("N0", formatNumberInfo);
                        }
                        else
                            converted += nodeValue;
                    }
                } 
                else
                    converted += node.Value;
            }
            return converted;
        }
    }
}
