/*
 * Inverts a bound bool for the view, so true shows as false and false as true.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MelvaDex.Core.Converters
{
    public class NegateBooleanValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) =>
            value ? false : true;
    }
}
