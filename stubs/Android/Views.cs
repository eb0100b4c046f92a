// Stand-in for Android.Views (not served here): the view tree with ids, events, focus and host taps; menus; input methods — called members only.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    public interface IViewParent
    {
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        private static readonly IBinder windowToken = new Binder();
        private EventHandler click;
        private IOnClickListener clickListener;

        public View(Context context)
        {
            Context = context;
        }

        /// <summary>Reads the common XML attributes: android:id, visibility, enabled, clickable, focusable, contentDescription.</summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs == null)
                return;
            string id = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "id");
            if (id != null)
                Id = ResourceTable.Resolve(id);
            switch (attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "visibility"))
            {
                case "invisible": Visibility = ViewStates.Invisible; break;
                case "gone": Visibility = ViewStates.Gone; break;
            }
            if (attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "enabled") == "false")
                Enabled = false;
            Clickable |= attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "clickable") == "true";
            Focusable |= attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "focusable") == "true";
            ContentDescription = attrs.GetAttributeValue(XmlAttributeSet.AndroidNs, "contentDescription");
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context?.Resources ?? Resources.System;

        public int Id { get; set; } = NoId;

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView => Parent is View parent ? parent.RootView : this;

        public virtual ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool IsFocused { get; private set; }

        /// <summary>Visible, and so are all its parents.</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (!(Parent is ViewGroup parent) || (parent.IsChildShown(this) && parent.IsShown));

        public string ContentDescription { get; set; }

        public event EventHandler Click
        {
            add
            {
                Clickable = true;
                click += value;
            }
            remove => click -= value;
        }

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnClickListener(IOnClickListener listener)
        {
            Clickable = true;
            clickListener = listener;
        }

        /// <summary>Runs the click listener and handlers; the host's <see cref="AndroidHost.Tap"/> comes here.</summary>
        public virtual bool PerformClick()
        {
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return clickListener != null || click != null;
        }

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        /// <summary>
        /// Only Focusable is checked in this stub; Android also refuses focus to a view that is not
        /// visible, and in touch mode to one that is not FocusableInTouchMode.
        /// </summary>
        public bool RequestFocus()
        {
            if (!Focusable)
                return false;
            var activity = Context as Activity;
            if (activity?.CurrentFocus == this)
                return true;
            activity?.CurrentFocus?.ClearFocus();
            if (activity != null)
                activity.CurrentFocus = this;
            IsFocused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!IsFocused)
                return;
            IsFocused = false;
            if (Context is Activity activity && activity.CurrentFocus == this)
                activity.CurrentFocus = null;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        /// <summary>
        /// Every view, attached or not, gives the same shared token here, while Android returns
        /// null for a view that is not attached to a window.
        /// </summary>
        public IBinder WindowToken => windowToken;

        /// <summary>
        /// Never null in this stub: a fresh view starts with match-parent width and wrap-content
        /// height, whereas on Android a view has no layout params until a parent gives it some.
        /// </summary>
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>There is no layout pass: sizes stay 0 unless the host lays a view out.</summary>
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public void Layout(int l, int t, int r, int b)
        {
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        /// <summary>Measure specs here are plain sizes in pixels.</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float PivotX { get; set; }
        public float PivotY { get; set; }

        public void SetX(float x) => TranslationX = x - Left;

        public void SetY(float y) => TranslationY = y - Top;

        public float GetX() => Left + TranslationX;

        public float GetY() => Top + TranslationY;

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        /// <summary>Host-facing: the background drawable resource last set (inert).</summary>
        public int BackgroundResourceId { get; private set; }

        public void SetBackgroundResource(int resid) => BackgroundResourceId = resid;

        /// <summary>
        /// Empty: the colour is dropped, while Android replaces the background with a drawable of
        /// that colour.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
        }

        public ColorStateList BackgroundTintList { get; set; }

        public OverScrollMode OverScrollMode { get; set; }

        public bool NestedScrollingEnabled { get; set; }

        public ScrollbarStyles ScrollBarStyle { get; set; }

        public ViewOutlineProvider OutlineProvider { get; set; }

        public bool Post(Action action) => PostDelayed(action, 0);

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.MainLooper.Enqueue(action, delayMillis);
            return true;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e) => OnTouchEvent(e);

        /// <summary>
        /// Always false, so no touch is consumed and no click follows from touches; Android's view
        /// consumes touches when it is clickable and performs a click on release.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        protected virtual void OnFinishInflate()
        {
        }

        internal void FinishInflate() => OnFinishInflate();

        public void Invalidate()
        {
        }

        public void RequestLayout()
        {
        }

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id != NoId && Id == id ? this : null;

        public override string ToString() => GetType().Name + (Id != NoId ? "#" + (AndroidHost.IdName(Id) ?? Id.ToString()) : "");

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            child.Parent = this;
            // An index past the end appends here (-1 on a group of 3 children adds a fourth at the
            // end, and so does 7), whereas Android appends only for -1 or an index equal to the
            // child count and throws for a larger one.
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
                view.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in children.ToArray())
                RemoveView(child);
        }

        public void SetClipChildren(bool clipChildren)
        {
        }

        /// <summary>Whether a child is on screen when this group is (a closed drawer's content is not).</summary>
        internal virtual bool IsChildShown(View child) => true;

        public virtual void SetClipToPadding(bool clipToPadding)
        {
        }

        internal override View FindViewTraversal(int id)
        {
            var self = base.FindViewTraversal(id);
            if (self != null)
                return self;
            foreach (var child in children)
                if (child.FindViewTraversal(id) is View found)
                    return found;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }

            /// <summary>android:layout_gravity (e.g. a drawer's side), 0 if none.</summary>
            public GravityFlags Gravity { get; set; }
        }
    }

    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context)
        {
        }

        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>A camera preview target. It becomes available when the host points the camera at a photo (AndroidHost.DeliverPhoto).</summary>
    public class TextureView : View
    {
        public TextureView(Context context) : base(context)
        {
        }

        public TextureView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsAvailable => SurfaceTexture != null;

        public SurfaceTexture SurfaceTexture { get; private set; }

        public ISurfaceTextureListener SurfaceTextureListener { get; set; }

        /// <summary>The surface becomes available (once) and the listener is told.</summary>
        internal void MakeAvailable()
        {
            if (SurfaceTexture != null)
                return;
            SurfaceTexture = new SurfaceTexture();
            SurfaceTextureListener?.OnSurfaceTextureAvailable(SurfaceTexture, Width, Height);
        }

        public interface ISurfaceTextureListener
        {
            void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height);
            bool OnSurfaceTextureDestroyed(SurfaceTexture surface);
            void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height);
            void OnSurfaceTextureUpdated(SurfaceTexture surface);
        }
    }

    public class Surface : Java.Lang.Object
    {
        public Surface(SurfaceTexture surfaceTexture)
        {
        }

        internal Surface()
        {
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> globalLayoutListeners = new List<IOnGlobalLayoutListener>();

        /// <summary>Kept only: there is no layout pass, so they are never called.</summary>
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => globalLayoutListeners.Add(listener);

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) => globalLayoutListeners.Remove(victim);

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }
    }

    /// <summary>Animations jump to their end value at once.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View view;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration) => this;
    }

    public class ViewOutlineProvider : Java.Lang.Object
    {
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(string title);
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        Drawable Icon { get; }
        bool IsVisible { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }

    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    /// <summary>The options menu of an activity; the host clicks its items (<see cref="AndroidHost.ClickMenuItem"/>).</summary>
    internal sealed class Menu : IMenu
    {
        private readonly Context context;

        public Menu(Context context)
        {
            this.context = context;
        }

        public List<MenuItem> Items { get; } = new List<MenuItem>();

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(context, itemId, title);
            Items.Add(item);
            return item;
        }

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public int Size() => Items.Count;

        public IMenuItem GetItem(int index) => Items[index];

        public IMenuItem FindItem(int id) => Items.Find(i => i.ItemId == id);
    }

    internal sealed class MenuItem : IMenuItem
    {
        private readonly Context context;

        public MenuItem(Context context, int itemId, string title)
        {
            this.context = context;
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }
        public string Title { get; private set; }
        public Drawable Icon { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public ShowAsAction ShowAsAction { get; private set; }
        public IMenuItemOnMenuItemClickListener ClickListener { get; private set; }

        /// <summary>Matches the title, the id, or the icon's drawable name.</summary>
        public bool Matches(string key) =>
            (!string.IsNullOrEmpty(Title) && Title == key) || ItemId.ToString() == key
            || (Icon is ResourceDrawable d && string.Equals(ResourceTable.NameOf("drawable", d.ResourceId), key, StringComparison.OrdinalIgnoreCase));

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            Icon = icon;
            return this;
        }

        public IMenuItem SetIcon(int iconRes) => SetIcon(context.Resources.GetDrawable(iconRes));

        public IMenuItem SetShowAsActionFlags(ShowAsAction actionEnum)
        {
            ShowAsAction = actionEnum;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
        {
            ClickListener = menuItemClickListener;
            return this;
        }

        public override string ToString() => !string.IsNullOrEmpty(Title) ? Title
            : Icon is ResourceDrawable d ? ResourceTable.NameOf("drawable", d.ResourceId) ?? ItemId.ToString() : ItemId.ToString();
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        private float x;
        private float y;

        private MotionEvent()
        {
        }

        /// <summary>
        /// The down time, event time and meta state are ignored; only the action and the
        /// coordinates are kept, while Android records all of them on the event.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { Action = action, x = x, y = y };

        public MotionEventActions Action { get; private set; }

        public float GetX() => x;

        public float GetY() => y;
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Back = 4,
        Menu = 82,
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613,
    }

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
    }

    public enum OverScrollMode
    {
        Always = 0,
        IfContentScrolls = 1,
        Never = 2,
    }

    public enum ScrollbarStyles
    {
        InsideOverlay = 0,
        InsideInset = 16777216,
        OutsideOverlay = 33554432,
        OutsideInset = 50331648,
    }
}

namespace Android.Views.Animations
{
    /// <summary>Placeholder: the namespace is imported, nothing in it is used.</summary>
    public abstract class Animation : Java.Lang.Object
    {
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>The soft keyboard. Inert: it only remembers whether it would be shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        private InputMethodManager()
        {
        }

        /// <summary>Host-facing.</summary>
        public bool IsSoftInputShown { get; private set; }

        /// <summary>
        /// Always succeeds here, whichever view is passed, whereas Android's manager returns false
        /// for a view that is not the one it currently serves input to.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsSoftInputShown = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            bool wasShown = IsSoftInputShown;
            IsSoftInputShown = false;
            return wasShown;
        }
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }
}
