using Android.Content.Res;
using Android.Util;

namespace MelvaDex.Droid.Utils {
    public static class ViewUtils {
        /// <summary>
        /// Density-independent pixels to pixels on this device's display.
        /// </summary>
        public static float DpToPx(float dp) => TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, Resources.System.DisplayMetrics);
    }
}
