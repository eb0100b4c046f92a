// Stand-ins for the Android libraries Lottie, FFImageLoading (Cross/Svg), ZXing.Net.Mobile's scanner view and Plugin.CurrentActivity (not served here): views that only remember what they are given, except the scanner, which decodes images with ZXing.Net.
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using SkiaSharp;

namespace Com.Airbnb.Lottie
{
    /// <summary>Inert: animations are remembered, not played.</summary>
    public class LottieAnimationView : ImageView
    {
        private readonly List<Animator.IAnimatorListener> listeners = new List<Animator.IAnimatorListener>();

        public LottieAnimationView(Context context) : base(context)
        {
        }

        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>Host-facing: the raw resource set.</summary>
        public int AnimationResId { get; private set; }

        /// <summary>Host-facing: PlayAnimation was called.</summary>
        public bool IsAnimating { get; private set; }

        public float Progress { get; set; }

        public void SetAnimation(int rawRes) => AnimationResId = rawRes;

        public void PlayAnimation() => IsAnimating = true;

        /// <summary>
        /// Listeners are only collected; since nothing plays, none is ever called, whereas Lottie
        /// reports start, end, cancel and repeat to them.
        /// </summary>
        public void AddAnimatorListener(Animator.IAnimatorListener listener) => listeners.Add(listener);

        /// <summary>
        /// Empty: the callback is dropped, so no property such as a colour filter reaches the
        /// animation, unlike Lottie, which applies it to every layer the key path matches.
        /// </summary>
        public void AddValueCallback(Model.KeyPath keyPath, Java.Lang.Object property, Value.LottieValueCallback callback)
        {
        }
    }

    public static class LottieProperty
    {
        public static ColorFilter ColorFilter { get; } = new ColorFilter();
    }

    public class SimpleColorFilter : PorterDuffColorFilter
    {
        public SimpleColorFilter(int color) : base(new Color(color), PorterDuff.Mode.SrcAtop)
        {
        }
    }
}

namespace Com.Airbnb.Lottie.Model
{
    public class KeyPath : Java.Lang.Object
    {
        public KeyPath(params string[] keys)
        {
        }
    }
}

namespace Com.Airbnb.Lottie.Value
{
    public class LottieValueCallback : Java.Lang.Object
    {
        public LottieValueCallback(Java.Lang.Object staticValue)
        {
        }
    }
}

namespace FFImageLoading
{
    /// <summary>Placeholder: the namespace is imported, nothing in it is used.</summary>
    public static class ImageService
    {
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None,
    }
}

namespace FFImageLoading.Work
{
    public interface IDataResolver
    {
    }
}

namespace FFImageLoading.Svg.Platform
{
    /// <summary>The first parameter is named <c>width</c>, as the app calls it (<c>new SvgDataResolver(width: 64)</c>).</summary>
    public class SvgDataResolver : Work.IDataResolver
    {
        public SvgDataResolver(int width = 0, int vectorHeight = 0, bool useDipUnits = true)
        {
            VectorWidth = width;
            VectorHeight = vectorHeight;
            UseDipUnits = useDipUnits;
        }

        public int VectorWidth { get; }

        public int VectorHeight { get; }

        public bool UseDipUnits { get; }
    }
}

namespace FFImageLoading.Cross
{
    /// <summary>An image view loading ImagePath. Inert: the path is remembered, no image is loaded.</summary>
    public class MvxCachedImageView : ImageView
    {
        public MvxCachedImageView(Context context) : base(context)
        {
        }

        public MvxCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string ImagePath { get; set; }

        public Cache.CacheType? CacheType { get; set; }

        public Work.IDataResolver CustomDataResolver { get; set; }
    }

    public class MvxSvgCachedImageView : MvxCachedImageView
    {
        public MvxSvgCachedImageView(Context context) : base(context)
        {
        }

        public MvxSvgCachedImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace ZXing.Mobile
{
    /// <summary>The QR scanner view: while scanning, an image the host shows it (AndroidHost.DeliverQrImage) is decoded with ZXing.Net.</summary>
    public class ZXingSurfaceView : SurfaceView
    {
        private Action<Result> resultCallback;

        public ZXingSurfaceView(Context context, MobileBarcodeScanningOptions options) : base(context)
        {
            ScanningOptions = options;
        }

        /// <summary>The scanner that scans now, if any.</summary>
        internal static ZXingSurfaceView Scanning { get; private set; }

        public MobileBarcodeScanningOptions ScanningOptions { get; private set; }

        public bool IsAnalyzing { get; private set; }

        public bool IsTorchOn { get; private set; }

        public void StartScanning(Action<Result> scanResultCallback, MobileBarcodeScanningOptions options = null)
        {
            resultCallback = scanResultCallback;
            ScanningOptions = options ?? ScanningOptions;
            IsAnalyzing = true;
            Scanning = this;
        }

        public void StopScanning()
        {
            IsAnalyzing = false;
            if (Scanning == this)
                Scanning = null;
        }

        /// <summary>
        /// Only flips the flag; no camera torch is switched, as ZXing.Net.Mobile's view does.
        /// </summary>
        public void ToggleTorch() => IsTorchOn = !IsTorchOn;

        /// <summary>Decodes the image with the scanning options' formats; a code found goes to the callback.</summary>
        internal void Analyze(byte[] image)
        {
            if (!IsAnalyzing)
                return;
            using (var bitmap = SKBitmap.Decode(image)?.Copy(SKColorType.Rgba8888))
            {
                if (bitmap == null)
                    return;
                var reader = new BarcodeReaderGeneric();
                // TryHarder is always on here, whatever the scanning options hold, while
                // ZXing.Net.Mobile takes it from MobileBarcodeScanningOptions.
                reader.Options.TryHarder = true;
                if (ScanningOptions?.PossibleFormats?.Count > 0)
                    reader.Options.PossibleFormats = ScanningOptions.PossibleFormats;
                var result = reader.Decode(new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.RGBA32));
                if (result != null)
                    resultCallback?.Invoke(result);
            }
        }
    }
}

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    public interface ICurrentActivity
    {
        /// <summary>The activity last created, resumed or paused; null until Init is called.</summary>
        Activity Activity { get; set; }

        Context AppContext { get; }

        void Init(Application application);

        void Init(Activity activity, Bundle bundle);
    }

    internal sealed class CurrentActivityImplementation : Java.Lang.Object, ICurrentActivity, Application.IActivityLifecycleCallbacks
    {
        private Application registeredWith;

        public Activity Activity { get; set; }

        public Context AppContext => Application.Context;

        public void Init(Application application)
        {
            if (application == null || application == registeredWith)
                return;
            registeredWith = application;
            application.RegisterActivityLifecycleCallbacks(this);
        }

        public void Init(Activity activity, Bundle bundle)
        {
            Activity = activity;
            Init(activity.Application);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => Activity = activity;

        public void OnActivityResumed(Activity activity) => Activity = activity;

        public void OnActivityPaused(Activity activity) => Activity = activity;

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }
    }
}
