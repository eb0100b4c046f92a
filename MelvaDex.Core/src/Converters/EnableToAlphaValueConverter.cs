/*
 * Gives a view its opacity from an enabled flag: true keeps it fully opaque at 1, and false dims
 * it to 0.5.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MelvaDex.Core.Converters
{
    public class EnableToAlphaValueConverter : MvxValueConverter<bool, float>
    {
        protected override float Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            float alpha = 1f;
            if (value == false)
            {
                alpha = 0.5f;
            }
            return alpha;
        }
    }
}
