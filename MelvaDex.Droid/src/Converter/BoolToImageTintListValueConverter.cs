using System;
using System.Globalization;
using Android.Content.Res;
using Android.Graphics;
using MvvmCross.Converters;
using MelvaDex.Core.Resources;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// The calibrate button's tint: C13 while a calibration is set, white otherwise.
    /// </summary>
    public class BoolToImageTintListValueConverter : MvxValueConverter<bool, ColorStateList> {
        protected override ColorStateList Convert(bool value, Type targetType, object parameter, CultureInfo culture) =>
            ColorStateList.ValueOf(value ? Color.ParseColor(Colors.C13) : Color.White);
    }
}
