/*
 * Turns a nullable fraction into a whole-percent label, truncating the fraction part: 0.876 gives
 * "87%", and null gives an empty string.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MelvaDex.Core.Converters
{
    public class DoubleToProbabilityStringValueConverter : MvxValueConverter<double?, string>
    {
        protected override string Convert(double? value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? "" : $"{(int)(value * 100)}%";
        }
    }
}
