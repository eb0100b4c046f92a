using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// True shows the view, false removes it from the layout.
    /// </summary>
    public class BoolToViewStateValueConverter : MvxValueConverter<bool, ViewStates> {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture) =>
            value ? ViewStates.Visible : ViewStates.Gone;
    }
}
