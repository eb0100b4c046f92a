using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MelvaDex.Core.Converters
{
    public class MediaIdToPathValueConverter : MvxValueConverter<string, string>
    {
        public MediaIdToPathValueConverter()
        {
        }

        /// <summary>
        /// Turns an empty id into null, so both empty and null reach the view as null.
        /// </summary>
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) =>
            string.IsNullOrEmpty(value) ? null : value;
    }
}
