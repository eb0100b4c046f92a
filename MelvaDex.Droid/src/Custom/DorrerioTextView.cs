/*
 * Text view whose constructors all turn on kerning and anti-aliasing in its paint, giving smoother
 * glyph edges and spacing.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace MelvaDex.Droid.Custom
{
    [Register("MelvaDex.Droid.Custom.DorrerioTextView")]
    public class DorrerioTextView : TextView
    {
        public DorrerioTextView(Context context) : base(context)
        {
            Initialize();
        }

        public DorrerioTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public DorrerioTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Assigning replaces the whole flag set, so flags applied earlier by a style or
            // attribute are not kept.
            PaintFlags = PaintFlags.DevKernText | PaintFlags.AntiAlias;
        }
    }
}
