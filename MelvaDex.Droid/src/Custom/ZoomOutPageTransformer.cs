/*
 * Page transformer that lets the pager's neighbouring pages show in its side padding and enlarges
 * the page nearest the centre. The constructor pads the pager and turns off clipping;
 * TransformPage shifts each position by maxScale and grows the page as the shifted position nears
 * 0.
 */
using Android.Views;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using MelvaDex.Droid.Utils;
using Math = System.Math;

namespace MelvaDex.Droid.Custom
{
    public class ZoomOutPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        /// <summary>
        /// A minAlpha of 1 keeps every page fully opaque; the Max below never returns less than it.
        /// </summary>
        private readonly float minAlpha = 1f;
        /// <summary>
        /// Stays 0 until a position strictly between 0 and 1 arrives; that value becomes both the
        /// shift and the extra scale and then never changes.
        /// </summary>
        private float maxScale;
        private readonly int paddingVertical;
        private readonly int paddingHorizontal;
        

        public ZoomOutPageTransformer(ViewPager viewPager)
        {
            viewPager.SetClipChildren(false);
            viewPager.SetClipToPadding(false);
            viewPager.OverScrollMode = OverScrollMode.Never;
            paddingVertical = (int)ViewUtils.DpToPx(24);
            paddingHorizontal = (int)ViewUtils.DpToPx(56);
            viewPager.PageMargin = 0;
            viewPager.SetPadding(paddingHorizontal, paddingVertical, paddingHorizontal, paddingVertical);
        }

        public void TransformPage(View view, float position)
        {
            view.SetPadding(8, 16, 8, 16);
            if (maxScale == 0f)
            {
                if (position > 0f && position < 1f)
                    maxScale = position;
            }

            position -= maxScale;
            var positionAbsolute = Java.Lang.Math.Abs(position);


            if (position <= -1f || position >= 1f)
            {
                view.Alpha = minAlpha;
            }
            else if (position == 0f)
            {
                view.ScaleX = 1 + maxScale;
                view.ScaleY = 1 + maxScale;
                view.Alpha = 1f;
            }
            else
            {
                // Example with maxScale 0.2: position 0.7 shifts to 0.5, giving scale 1 + 0.2 ×
                // 0.5 = 1.1; position 0.2 gives the full 1.2.
                view.ScaleX = 1 + maxScale * (1f - positionAbsolute);
                view.ScaleY = 1 + maxScale * (1f - positionAbsolute);
                view.Alpha = Java.Lang.Math.Max(minAlpha, 1f - positionAbsolute);
            }
        }
    }
}
