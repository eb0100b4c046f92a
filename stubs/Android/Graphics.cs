// Stand-in for Android.Graphics, .Graphics.Drawables and Android.Animation (not served here): colours, inert drawables and animators, bitmaps decoded and encoded by SkiaSharp.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            argb = (a & 0xFF) << 24 | (r & 0xFF) << 16 | (g & 0xFF) << 8 | (b & 0xFF);
        }

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        public static Color Green => new Color(unchecked((int)0xFF00FF00));

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => argb;

        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                return new Color(unchecked((int)(colorString.Length == 7 ? 0xFF000000 | value : value)));
            // Only the # hex forms are read; Android's ParseColor also accepts colour names such
            // as "red" or "blue", which throw here.
            throw new ArgumentException("Unknown color: " + colorString);
        }

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color FromArgb(int argb) => new Color(argb);

        public static implicit operator int(Color color) => color.argb;

        public bool Equals(Color other) => argb == other.argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => argb;

        public static bool operator ==(Color a, Color b) => a.argb == b.argb;

        public static bool operator !=(Color a, Color b) => a.argb != b.argb;

        public override string ToString() => "#" + argb.ToString("X8");
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface DefaultBold { get; } = new Typeface();
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        DevKernText = 256,
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear,
            Src,
            SrcOver,
            SrcIn,
            SrcAtop,
            Multiply,
        }
    }

    public enum Format
    {
        Translucent = -3,
        Transparent = -2,
        Opaque = -1,
        Unknown = 0,
        Rgba8888 = 1,
    }

    public enum ImageFormatType
    {
        Yuv420888 = 35,
        Jpeg = 256,
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }

        public float TextSize { get; set; }

        /// <summary>An estimate (there is no font): half the text size per character.</summary>
        public float MeasureText(string text) => (text ?? "").Length * TextSize * 0.5f;
    }

    /// <summary>Drawing does nothing: there is no screen.</summary>
    public class Canvas : Java.Lang.Object
    {
        public void DrawColor(Color color)
        {
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }
    }

    public class SurfaceTexture : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing and keeps no size, unlike Android, which sets the size of the texture's
        /// image buffers.
        /// </summary>
        public void SetDefaultBufferSize(int width, int height)
        {
        }
    }

    /// <summary>An image decoded, scaled, cropped and encoded by SkiaSharp.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap image)
        {
            Image = image;
        }

        internal SKBitmap Image { get; }

        public int Width => Image.Width;

        public int Height => Image.Height;

        /// <summary>Frees the pixels; the bitmap is not to be used after.</summary>
        public void Recycle() => Image.Dispose();

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (dstWidth <= 0 || dstHeight <= 0)
                throw new ArgumentException("width and height must be > 0");
            var scaled = new SKBitmap(new SKImageInfo(dstWidth, dstHeight, src.Image.ColorType, src.Image.AlphaType));
            src.Image.ScalePixels(scaled, new SKSamplingOptions(filter ? SKFilterMode.Linear : SKFilterMode.Nearest));
            return new Bitmap(scaled);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source.Width || y + height > source.Height)
                throw new ArgumentException("the area must lie within the bitmap and not be empty");
            var area = new SKBitmap();
            source.Image.ExtractSubset(area, SKRectI.Create(x, y, width, height));
            // Always a fresh copy; Android may return the source bitmap itself when the area
            // covers the whole of an immutable source.
            return new Bitmap(area.Copy());
        }

        /// <summary>Writes the image in the format; false if it cannot be encoded.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var skFormat = format == CompressFormat.Png ? SKEncodedImageFormat.Png : format == CompressFormat.Webp ? SKEncodedImageFormat.Webp : SKEncodedImageFormat.Jpeg;
            using (var data = Image.Encode(skFormat, quality))
            {
                if (data == null)
                    return false;
                data.SaveTo(stream);
                return true;
            }
        }

        public enum CompressFormat
        {
            Jpeg,
            Png,
            Webp,
        }
    }

    public static class BitmapFactory
    {
        /// <summary>Decodes an image (JPEG, PNG, …); null if the bytes are no image.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using (var stream = new MemoryStream(data, offset, length, false))
            {
                var image = SKBitmap.Decode(stream);
                return image == null ? null : new Bitmap(image);
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public abstract int Opacity { get; }

        public abstract void Draw(Canvas canvas);

        public abstract void SetAlpha(int alpha);

        public abstract void SetColorFilter(ColorFilter colorFilter);

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => SetColorFilter(new PorterDuffColorFilter(color, mode));

        public virtual void SetTint(int tintColor)
        {
        }

        public virtual void SetTintList(ColorStateList tint)
        {
        }

        public virtual Drawable Mutate() => this;

        /// <summary>
        /// The bounds are dropped; Android's Drawable stores them for drawing and for its Bounds
        /// property.
        /// </summary>
        public void SetBounds(int left, int top, int right, int bottom)
        {
        }

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;
    }

    /// <summary>Stand-in for the drawable of an app resource (not loaded or drawn): it knows its resource id.</summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }

        public override int Opacity => (int)Format.Translucent;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public override string ToString() => ResourceTable.NameOf(ResourceId) ?? ResourceId.ToString();
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        /// <summary>
        /// Alpha 0 gives Translucent here, where Android's ColorDrawable reports Transparent for a
        /// fully transparent colour.
        /// </summary>
        public override int Opacity => Color.A == 255 ? (int)Format.Opaque : (int)Format.Translucent;

        public override void Draw(Canvas canvas)
        {
        }

        /// <summary>
        /// Does nothing; Android's ColorDrawable.SetAlpha changes the alpha of the drawn colour and
        /// so its opacity.
        /// </summary>
        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }

        public override int Opacity => (int)Format.Translucent;

        public override void Draw(Canvas canvas)
        {
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public override string ToString() => $"bitmap {Bitmap.Width}x{Bitmap.Height}";
    }
}

namespace Android.Animation
{
    /// <summary>Animations are inert: Start does not run them or call the listeners.</summary>
    public abstract class Animator : Java.Lang.Object
    {
        private readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

        public void AddListener(IAnimatorListener listener) => listeners.Add(listener);

        public virtual void Start()
        {
        }

        public interface IAnimatorListener
        {
            void OnAnimationStart(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationCancel(Animator animation);
            void OnAnimationRepeat(Animator animation);
        }
    }

    public class ValueAnimator : Animator
    {
        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { AnimatedValue = values[0] };

        /// <summary>
        /// Starts at 0 here; an Android ValueAnimator defaults to 300 ms until SetDuration is
        /// called.
        /// </summary>
        public long Duration { get; private set; }

        /// <summary>The current value: the first value, as nothing runs.</summary>
        public Java.Lang.Object AnimatedValue { get; protected set; }

#pragma warning disable CS0067 // declared for the app; never raised here
        public event EventHandler<AnimatorUpdateEventArgs> Update;
#pragma warning restore CS0067

        public ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }

    public sealed class ObjectAnimator : ValueAnimator
    {
        /// <summary>
        /// Target, property name and values are all ignored, so AnimatedValue stays null and
        /// nothing is animated, where Android keeps them to drive the property.
        /// </summary>
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator();

        public new ObjectAnimator SetDuration(long duration)
        {
            base.SetDuration(duration);
            return this;
        }
    }
}
