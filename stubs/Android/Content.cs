// Stand-in for Android.Content, .Content.PM, .Content.Res, Android.Util and Android.Net (not served here): contexts, intents, resources, device metrics.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    /// <summary>Base of the application and its activities.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string CameraService = "camera";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual Resources Resources => Resources.System;

        public virtual Context ApplicationContext => Application.Context;

        public virtual string PackageName => ResourceTable.PackageName;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService: return InputMethodManager.Instance;
                case LayoutInflaterService: return LayoutInflater.From(this);
                case CameraService: return Hardware.Camera2.CameraManager.Instance;
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent) => AndroidHost.StartActivity(this, intent);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>Reads the attributes of <paramref name="attrs"/> named by a styleable array of the
        /// app's resource class (e.g. <c>Resource.Styleable.DorrerioViewPager</c>).</summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            // The packageContext is ignored and only the activity class is kept, where Android
            // builds a component name from the context's package and the class.
            ActivityType = type;
        }

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        /// <summary>The activity class this intent starts; null for an intent handled by another app.</summary>
        public Type ActivityType { get; set; }

        public ActivityFlags Flags { get; set; }

        public Bundle Extras { get; } = new Bundle();

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetString(name);

        public bool HasExtra(string name) => Extras.ContainsKey(name);

        public override string ToString() => ActivityType != null ? ActivityType.Name : $"{Action} {Data}";
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 32768,
        ClearTop = 67108864,
        NewTask = 268435456,
        SingleTop = 536870912,
        NoHistory = 1073741824,
    }

    public interface IDialogInterface
    {
        void Cancel();

        void Dismiss();
    }

    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        /// <summary>The pressed button (a <see cref="DialogButtonType"/> value) or the chosen list position.</summary>
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Sensor = 4,
        ReverseLandscape = 8,
        ReversePortrait = 9,
        FullSensor = 10,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }
}

namespace Android.Content.Res
{
    /// <summary>The device's resources: one instance, shared by the system and the app. Ids are the
    /// app's <c>Resource</c> class (see <see cref="AndroidHost.UseResources"/>); values are inert.</summary>
    public class Resources : Java.Lang.Object
    {
        private Resources()
        {
        }

        public static Resources System { get; } = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>
        /// Always 0 for any id, where Android returns the resource's colour and throws
        /// Resources.NotFoundException for an id it does not know.
        /// </summary>
        public int GetColor(int id) => 0;

        public ColorStateList GetColorStateList(int id) => new ColorStateList(0);

        /// <summary>
        /// Any id, even one that names no resource, yields a ResourceDrawable; Android throws
        /// Resources.NotFoundException for an unknown id.
        /// </summary>
        public Graphics.Drawables.Drawable GetDrawable(int id) => new Graphics.Drawables.ResourceDrawable(id);

        /// <summary>The id of a resource by name, e.g. ("lock", "drawable", package) or ("drawable/lock", null, null); 0 if none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            int slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(0, slash).TrimStart('@');
                name = name.Substring(slash + 1);
            }
            // defPackage is never used: the lookup goes by type and name alone, where Android also
            // matches the package.
            return ResourceTable.Find(defType, name) ?? 0;
        }

        public string GetResourceEntryName(int resid) => ResourceTable.NameOf(resid);
    }

    public class Configuration : Java.Lang.Object
    {
        /// <summary>The device locale; the host sets it through <see cref="AndroidHost.DeviceLocale"/>.</summary>
        public Java.Util.Locale Locale { get; set; } = new Java.Util.Locale("en", "GB");
    }

    /// <summary>Attribute values read through a styleable array: index i is the attribute whose
    /// Resource.Styleable index constant (e.g. DorrerioViewPager_allowSwipe) is i.</summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet set;
        private readonly int[] styleable;

        internal TypedArray(IAttributeSet set, int[] styleable)
        {
            this.set = set;
            this.styleable = styleable;
        }

        public int Length() => styleable.Length;

        public bool HasValue(int index) => GetString(index) != null;

        public string GetString(int index)
        {
            string name = set == null ? null : ResourceTable.StyleableAttributeName(styleable, index);
            if (name == null)
                return null;
            return name.StartsWith("android_")
                ? set.GetAttributeValue(XmlAttributeSet.AndroidNs, name.Substring(8))
                : set.GetAttributeValue(null, name);
        }

        public bool GetBoolean(int index, bool defValue) => bool.TryParse(GetString(index), out var b) ? b : defValue;

        /// <summary>
        /// Does nothing, so the array stays usable; Android returns it to a shared pool, and it may
        /// not be read afterwards.
        /// </summary>
        public void Recycle()
        {
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int defaultColor)
        {
            DefaultColor = defaultColor;
        }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Graphics.Color color) => new ColorStateList(color.ToArgb());
    }
}

namespace Android.Util
{
    /// <summary>The attributes an XML layout element carries.</summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeNamespace(int index);

        string GetAttributeValue(int index);

        /// <summary>The value of an attribute; a null namespace matches any namespace.</summary>
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class Size : Java.Lang.Object
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }
    }

    public enum DisplayMetricsDensity
    {
        Low = 120,
        Medium = 160,
        High = 240,
        Xhigh = 320,
        Xxhigh = 480,
        Xxxhigh = 640,
    }

    /// <summary>The screen; the host may change any value (default: a 1080×1920 phone at 480 dpi).</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;

        public float Density { get; set; } = 3f;

        public float ScaledDensity { get; set; } = 3f;

        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xxhigh;
    }

    public static class Log
    {
        public static int Error(string tag, string msg)
        {
            Console.Error.WriteLine($"E/{tag}: {msg}");
            // Always returns 0, where Android's Log.e returns the number of bytes written.
            return 0;
        }
    }

    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException()
        {
        }

        public AndroidException(string message) : base(message)
        {
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Keeps the text as given with no parsing; Android's Uri.Parse throws on null, while here
        /// a null is stored and only Scheme then fails.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;

        public override string ToString() => text;
    }
}
