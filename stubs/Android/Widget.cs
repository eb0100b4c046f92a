// Stand-in for Android.Widget and Android.Text (not served here): text, buttons with checked state, images, layouts, list adapters.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = "";

        public TextView(Context context) : this(context, null)
        {
        }

        /// <summary>Reads android:text and android:hint when they are literal text.</summary>
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TextSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics);
            // Text and hint are taken only when they are literal; a resource reference such as
            // "@string/…" is skipped and leaves the field empty, unlike Android, which resolves
            // the reference to its string.
            string literal = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "text");
            if (literal != null && !literal.StartsWith("@"))
                text = literal;
            string hint = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "hint");
            if (hint != null && !hint.StartsWith("@"))
                Hint = hint;
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        /// <summary>Setting the text raises TextChanged and AfterTextChanged, as the text watchers of a device do.</summary>
        public string Text
        {
            get => text;
            set
            {
                var before = text;
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => new Java.Lang.String(text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public int Length() => text.Length;

        /// <summary>Host-facing: the ARGB text colour last set (inert styling).</summary>
        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();

        public void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();

        public void SetTextColor(ColorStateList colors) => CurrentTextColor = colors?.DefaultColor ?? CurrentTextColor;

        /// <summary>
        /// The argument is ignored in this stub, so nothing is ever shown in capitals, unlike
        /// Android, which displays the text upper-cased.
        /// </summary>
        public void SetAllCaps(bool allCaps)
        {
        }

        /// <summary>In pixels.</summary>
        public float TextSize { get; private set; }

        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);

        public Typeface Typeface { get; set; }

        public GravityFlags Gravity { get; set; }

        /// <summary>
        /// The drawables are ignored in this stub, unlike Android, which sets and shows them beside
        /// the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
        }

        public PaintFlags PaintFlags { get; set; }

        /// <summary>
        /// The height is fixed at 1.2 × TextSize, unlike Android, which takes it from the font
        /// metrics. For example, a TextSize of 42 px gives a LineHeight of 50.
        /// </summary>
        public int LineHeight => (int)Math.Round(TextSize * 1.2f);

        public int MaxLines { get; private set; } = int.MaxValue;

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        public TextUtils.TruncateAt Ellipsize { get; set; }

        /// <summary>
        /// Every read returns a new TextPaint that holds only the text size, so changes made to it
        /// are lost. On Android, the view's own paint object is returned.
        /// </summary>
        public TextPaint Paint => new TextPaint { TextSize = TextSize };

        public bool ShowSoftInputOnFocus { get; set; } = true;

        public InputTypes InputType { get; set; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : this(context, null)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
            Clickable = true;
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public int SelectionStart { get; private set; }

        public void SetSelection(int index)
        {
            if (index < 0 || index > Length())
                throw new Java.Lang.IndexOutOfBoundsException($"setSelection({index}) out of range for length {Length()}");
            SelectionStart = index;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : this(context, null)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool isChecked;

        public CompoundButton(Context context) : this(context, null)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            isChecked = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "checked") == "true";
        }

        /// <summary>CheckedChange is raised when the value changes.</summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void Toggle() => Checked = !Checked;

        /// <summary>A click toggles the state, then runs the click handlers.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Toggle and PerformClick are inherited unchanged, so clicking a checked RadioButton here
    /// unchecks it. On Android, a checked radio button stays checked when clicked.
    /// </summary>
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// There is no checked state in this stub, unlike Android's CheckedTextView, which is
    /// checkable.
    /// </summary>
    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }

        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : this(context, null)
        {
        }

        /// <summary>Reads android:src.</summary>
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            string src = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNs, "src");
            if (src != null && src.StartsWith("@"))
                SetImageResource(ResourceTable.Resolve(src));
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs)
        {
        }

        /// <summary>The image: a resource (<see cref="ResourceDrawable"/>) or a bitmap (<see cref="BitmapDrawable"/>); not drawn.</summary>
        public Drawable Drawable { get; private set; }

        /// <summary>Host-facing: the drawable resource last set, or 0.</summary>
        public int ImageResourceId => (Drawable as ResourceDrawable)?.ResourceId ?? 0;

        public ColorFilter ColorFilter { get; private set; }

        public ColorStateList ImageTintList { get; set; }

        public void SetImageResource(int resId) => Drawable = resId == 0 ? null : Resources.GetDrawable(resId);

        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(Resources, bm);

        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetColorFilter(Color color) => SetColorFilter(color, PorterDuff.Mode.SrcAtop);

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;

        public void ClearColorFilter() => ColorFilter = null;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : this(context, null)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Drawable IndeterminateDrawable { get; set; } = new ColorDrawable(Color.Black);

        public virtual int Progress { get; set; }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Every set raises ProgressChanged, even when the value repeats or lies outside a range.
        /// Android clamps the progress to its bounds and notifies only when it actually changes.
        /// </summary>
        public override int Progress
        {
            get => base.Progress;
            set
            {
                base.Progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, false));
            }
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                Progress = progress;
            }

            public int Progress { get; }
        }
    }

    public class RatingBar : ProgressBar
    {
        private float rating;

        public RatingBar(Context context) : base(context)
        {
        }

        public float Rating
        {
            get => rating;
            set
            {
                rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false));
            }
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
            {
                Rating = rating;
            }

            public float Rating { get; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public int CheckedRadioButtonId { get; private set; } = NoId;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// The check children are left untouched in this stub, and the event fires even when the id
        /// is already checked. Android checks the matching RadioButton, unchecks the others and
        /// ignores a repeated id.
        /// </summary>
        public void Check(int id)
        {
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public interface IListAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);
    }

    /// <summary>A list of items shown by their text (ToString).</summary>
    public class ArrayAdapter<T> : Java.Lang.Object, IListAdapter
    {
        private readonly List<T> items = new List<T>();

        public ArrayAdapter(Context context, int textViewResourceId)
        {
        }

        public int Count => items.Count;

        public void Add(T item) => items.Add(item);

        public T GetItem(int position) => items[position];

        Java.Lang.Object IListAdapter.GetItem(int position) => new Java.Lang.String(items[position]?.ToString());
    }
}

namespace Android.Text
{
    public class AfterTextChangedEventArgs : EventArgs
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        NumberFlagDecimal = 8192,
    }

    public static class TextUtils
    {
        public sealed class TruncateAt : Java.Lang.Object
        {
            private TruncateAt()
            {
            }

            public static TruncateAt Start { get; } = new TruncateAt();
            public static TruncateAt Middle { get; } = new TruncateAt();
            public static TruncateAt End { get; } = new TruncateAt();
        }
    }

    public class TextPaint : Paint
    {
    }
}
