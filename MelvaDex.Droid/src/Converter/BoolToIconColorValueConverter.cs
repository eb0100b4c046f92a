using System;
using System.Globalization;
using Android.Graphics;
using MvvmCross.Converters;
using MelvaDex.Core.Resources;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// The favourite icon's colour: C13 when the page is a favourite, white when it is not.
    /// </summary>
    public class BoolToIconColorValueConverter : MvxValueConverter<bool, Color> {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture) =>
            value ? Color.ParseColor(Colors.C13) : Color.White;
    }
}
