using System;
using System.Globalization;
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MelvaDex.Core.Resources;
using MelvaDex.Core.Services.Config.ControlElement;

namespace MelvaDex.Droid.Converter {
    /// <summary>
    /// The colour of a match probability: green from the green threshold up, C13 (yellow) from the
    /// yellow threshold up, red below it and for no value. The thresholds are the synced control
    /// elements.
    /// </summary>
    public class DoubleToColorValueConverter : MvxValueConverter<double?, Color> {
        protected override Color Convert(double? value, Type targetType, object parameter, CultureInfo culture) {
            var controlElementService = Mvx.IoCProvider.Resolve<IControlElementService>();
            if (value >= controlElementService.GetGreenThreshold()) {
                return Color.Green;
            }
            return value >= controlElementService.GetYellowThreshold() ? Color.ParseColor(Colors.C13) : Color.ParseColor(Colors.Red);
        }
    }
}
