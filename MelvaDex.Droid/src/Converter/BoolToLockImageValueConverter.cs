using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// The lock button's drawable name: "lock" while locked, "lock_open" otherwise.
    /// </summary>
    public class BoolToLockImageValueConverter : MvxValueConverter<bool, string> {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture) =>
            value ? "lock" : "lock_open";
    }
}
