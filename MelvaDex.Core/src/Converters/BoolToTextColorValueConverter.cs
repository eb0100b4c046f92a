/*
 * Maps a bound bool to a text colour string for the view: true picks Colors.White and false picks
 * Colors.C7.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using MelvaDex.Core.Resources;

namespace MelvaDex.Core.Converters
{
    public class BoolToTextColorValueConverter : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture) =>
            value ? Colors.White : Colors.C7;
    }
}
