/*
 * Image view that measures itself as a square whose side is its smaller measured dimension minus
 * 16dp.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using System;

namespace MelvaDex.Droid.Custom
{
    [Register("MelvaDex.Droid.Custom.SquareMinus16ImageView")]
    public class SquareMinus16ImageView : ImageView
    {
        public SquareMinus16ImageView(Context context) : base(context)
        {
        }

        public SquareMinus16ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SquareMinus16ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var size = Math.Min(MeasuredWidth, MeasuredHeight);
            // The 16dp are converted to pixels with the current display density.
            var margin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 16, this.Resources.DisplayMetrics);
            // Example: measured 200×300 px at density 2 gives a margin of 32 px, so the view
            // becomes 168×168.
            SetMeasuredDimension(size - margin, size - margin);
        }
    }
}
