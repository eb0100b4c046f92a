// Stand-in for Google Material components (not served here): the views the layouts and code use.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        private string hint;

        /// <summary>Also the hint its field reports, as a TextInputEditText gives its layout's hint.</summary>
        public string Hint
        {
            get => hint;
            set
            {
                hint = value;
                for (int i = 0; i < ChildCount; i++)
                    if (GetChildAt(i) is EditText edit)
                        edit.Hint = value;
            }
        }

        /// <summary>
        /// Only stored: setting Error does not turn it on in this stub, whereas Material's
        /// TextInputLayout enables error display by itself when given a non-empty error.
        /// </summary>
        public bool ErrorEnabled { get; set; }

        /// <summary>The error shown under the field; empty or null shows none.</summary>
        public string Error { get; set; }
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
        }

        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.Button
    {
        public MaterialButton(Context context) : base(context)
        {
        }

        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
