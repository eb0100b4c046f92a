using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// Shows the view for a count above zero (e.g. a text length), removes it for zero.
    /// </summary>
    public class IntToViewStateValueConverter : MvxValueConverter<int, ViewStates> {
        protected override ViewStates Convert(int value, Type targetType, object parameter, CultureInfo culture) =>
            value > 0 ? ViewStates.Visible : ViewStates.Gone;
    }
}
