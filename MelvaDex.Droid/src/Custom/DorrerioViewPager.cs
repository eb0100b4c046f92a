/*
 * View pager that can block leftward drags, the swipe toward the next page, through AllowSwipe,
 * which is read from the allowSwipe layout attribute and defaults to true. Down stores the start
 * x, each Move decides from it, and Up reuses the last Move's decision; a blocked event never
 * reaches the base pager.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace MelvaDex.Droid.Custom
{
    [Register("MelvaDex.Droid.Custom.DorrerioViewPager")]
    public class DorrerioViewPager : ViewPager
    {
        public bool AllowSwipe { get; set; }
        private float initX = 0f;
        private bool lastMoveAllowEvent;

        public DorrerioViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var att = context.ObtainStyledAttributes(attrs, Resource.Styleable.DorrerioViewPager);
            try
            {
                AllowSwipe = att.GetBoolean(Resource.Styleable.DorrerioViewPager_allowSwipe, true);
            }
            finally
            {
                att.Recycle();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            bool result = true;
            switch (e.Action)
            {
                case MotionEventActions.Move:
                    // Example: Down at x=300 then Move to 250 gives 50 > 0, so the event passes
                    // only if AllowSwipe is true; a Move to 350 gives -50 and passes.
                    if (initX - e.GetX() > 0)
                    {
                        result = AllowSwipe;
                    }

                    lastMoveAllowEvent = result;
                    break;
                case MotionEventActions.Up:
                    //Use last information in move action
                    result = lastMoveAllowEvent;
                    break;
                case MotionEventActions.Down:
                    //Save down information
                    initX = e.GetX();
                    break;
            }

            return result && base.OnTouchEvent(e);
        }
    }
}
