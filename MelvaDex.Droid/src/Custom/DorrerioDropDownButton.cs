/*
 * Styles a button as a drop-down field: default typeface, its own background and text colour list,
 * text at the left and centred vertically, 14sp without forced capitals, and a down-arrow icon
 * after the text. Every constructor applies the same styling through Initialize.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;


namespace MelvaDex.Droid.Custom
{
    public class DorrerioDropDownButton : Button
    {
        [Register("MelvaDex.Droid.Custom.DorrerioDropDownButton")]
        public DorrerioDropDownButton(Context context) : base(context)
        {
            Initialize();
            GC.KeepAlive(context);
        }

        public DorrerioDropDownButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public DorrerioDropDownButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            Typeface = Android.Graphics.Typeface.Default;
            SetBackgroundResource(Resource.Drawable.background_drop_down_button);
            SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.drop_down_button_text_color));
            Gravity = GravityFlags.Left | GravityFlags.CenterVertical;
            SetAllCaps(false);
            SetTextSize(ComplexUnitType.Sp, 14);
            // The four ids are left, top, right and bottom; 0 means no drawable, so only the right
            // edge gets the arrow, drawn at its intrinsic size.
            SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.icon_qa_arrow_down, 0);
        }
    }
}
