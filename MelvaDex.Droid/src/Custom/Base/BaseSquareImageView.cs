/*
 * Forces the image view's height to equal its measured width, whatever height the layout asks for.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace MelvaDex.Droid.Custom.Base {
    /// <summary>
    /// An image view as high as it is wide.
    /// </summary>
    [Register("melvadex.droid.custom.base.BaseSquareImageView")]
    public class BaseSquareImageView : ImageView {
        public BaseSquareImageView(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Base measuring runs first so that MeasuredWidth holds the allowed width before it is
            // reused as the height.
            SetMeasuredDimension(MeasuredWidth, MeasuredWidth);
        }
    }
}
