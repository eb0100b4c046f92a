using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// A media id ("Home", "Settings", ...) to the drawable of the same field name in
    /// Resource.Drawable; an unknown name gives 0, no image.
    /// </summary>
    public class MediaIdToDrawableIdValueConverter : MvxValueConverter<string, int> {
        protected override int Convert(string value, Type targetType, object parameter, CultureInfo culture) =>
            value != null && typeof(Resource.Drawable).GetField(value)?.GetValue(null) is int id ? id : 0;
    }
}
