using System;
using System.Globalization;
using Android.Graphics;
using MvvmCross.Converters;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// Decodes image bytes (e.g. a JPEG) into a bitmap; no bytes give no bitmap.
    /// </summary>
    public class ByteToBitmapValueConverter : MvxValueConverter<byte[], Bitmap> {
        protected override Bitmap Convert(byte[] value, Type targetType, object parameter, CultureInfo culture) =>
            value == null ? null : BitmapFactory.DecodeByteArray(value, 0, value.Length);
    }
}
