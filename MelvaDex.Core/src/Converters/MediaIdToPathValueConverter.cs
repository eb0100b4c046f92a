using System;
using System.Globalization;
using MvvmCross.Converters;
using MelvaDex.Core.Utils;

namespace MelvaDex.Core.Converters
{
    public class MediaIdToPathValueConverter : MvxValueConverter<string, string>
    {
        public MediaIdToPathValueConverter()
        {
        }

        /// <summary>
        /// The stored file of the media id (FileUtils.GetNativePath); an empty id turns into null,
        /// so both empty and null reach the view as null.
        /// </summary>
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) =>
            string.IsNullOrEmpty(value) ? null : FileUtils.GetNativePath(value);
    }
}
