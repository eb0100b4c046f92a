/*
 * Gives a button a fixed look (bold default typeface, 12sp text without forced capitals, a colour
 * state list for its text) and keeps its background drawable matched to its enabled state. Each of
 * the three constructors applies the same styling, and the Enabled override switches between the
 * normal and disabled background on every later change.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Content;

namespace MelvaDex.Droid.Custom
{
    [Register("MelvaDex.Droid.Custom.DorrerioButton")]
    public class DorrerioButton : Button
    {
        public DorrerioButton(Context context) : base(context)
        {
            Initialize();
        }

        public DorrerioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public DorrerioButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Runs after XML attributes are applied, so these values override layout styling. The
        /// background follows the enabled state the layout gave.
        /// </summary>
        private void Initialize()
        {
            Typeface = Android.Graphics.Typeface.DefaultBold;
            SetBackgroundResource(Enabled ? Resource.Drawable.background_button : Resource.Drawable.background_button_disabled);
            SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.btn_text_color));
            SetAllCaps(false);
            // Sp units follow the user's font size setting, so 12 here is not a fixed pixel
            // height.
            SetTextSize(ComplexUnitType.Sp, 12);
        }

        /// <summary>
        /// Overridden so that every change of the enabled state also swaps the background;
        /// assigning the current value again just re-applies the matching drawable.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;

            set
            {
                base.Enabled = value;

                if (value)
                {
                    SetBackgroundResource(Resource.Drawable.background_button);
                }
                else
                {
                    SetBackgroundResource(Resource.Drawable.background_button_disabled);
                }
            }
        }
    }
}
