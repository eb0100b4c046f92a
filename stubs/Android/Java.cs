// Stand-in for the Java side of Xamarin.Android (not served here): Java.Lang, Java.Util, Java.Nio — called members only.
using System;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>Base of every platform object. There is no Java VM: the handle is only a unique number.</summary>
    public class Object : IJavaObject, IDisposable
    {
        private static long nextHandle;

        public Object()
        {
            Handle = new IntPtr(Interlocked.Increment(ref nextHandle));
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle == IntPtr.Zero ? new IntPtr(Interlocked.Increment(ref nextHandle)) : handle;
        }

        public IntPtr Handle { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty in this stub, so Handle keeps its number; in Xamarin.Android, disposing releases
        /// the Java peer and Handle becomes IntPtr.Zero.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new Integer(value);

        public static explicit operator int(Object value) => ((Integer)value).IntValue();
    }

    public sealed class Integer : Object
    {
        private readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public int IntValue() => value;

        public override string ToString() => value.ToString();
    }

    public interface ICharSequence : IJavaObject
    {
        int Length();

        char CharAt(int index);
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public int Length() => value.Length;

        public char CharAt(int index) => value[index];

        public override string ToString() => value;

        public static implicit operator String(string value) => value == null ? null : new String(value);

        public static explicit operator string(String value) => value?.value;
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public static class Math
    {
        public static float Abs(float a) => System.Math.Abs(a);

        public static float Max(float a, float b) => System.Math.Max(a, b);
    }

    /// <summary>Java throwables are .NET exceptions here.</summary>
    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public void PrintStackTrace() => Console.Error.WriteLine(ToString());
    }

    public class Exception : Throwable
    {
        public Exception()
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message)
        {
        }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message)
        {
        }
    }

    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException(string message) : base(message)
        {
        }
    }

    /// <summary>Base of HandlerThread. No OS thread is started: the host drains its looper on the UI thread.</summary>
    public class Thread : Object
    {
        public Thread(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public virtual void Start()
        {
        }

        /// <summary>
        /// Returns at once, where Java's join blocks until the thread has ended.
        /// </summary>
        public void Join()
        {
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "")
        {
        }

        public Locale(string language, string country)
        {
            Language = (language ?? "").ToLowerInvariant();
            Country = (country ?? "").ToUpperInvariant();
        }

        /// <summary>Lower-case ISO 639 code, e.g. "en".</summary>
        public string Language { get; }

        /// <summary>Upper-case ISO 3166 code, e.g. "GB".</summary>
        public string Country { get; }

        /// <summary>
        /// Starts as en_GB instead of the device's locale and changes only when it is set.
        /// </summary>
        public static Locale Default { get; set; } = new Locale("en", "GB");

        public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
    }
}

namespace Java.Util.Jar
{
    /// <summary>Placeholder: only named by a <c>using static</c>.</summary>
    public class Attributes : Java.Lang.Object
    {
    }
}

namespace Java.Util.Concurrent
{
    public sealed class TimeUnit : Java.Lang.Object
    {
        private readonly long millisPerUnit;

        private TimeUnit(long millisPerUnit)
        {
            this.millisPerUnit = millisPerUnit;
        }

        /// <summary>
        /// Only milliseconds and seconds exist here; Java's TimeUnit also has units from
        /// nanoseconds up to days.
        /// </summary>
        public static TimeUnit Milliseconds { get; } = new TimeUnit(1);

        public static TimeUnit Seconds { get; } = new TimeUnit(1000);

        internal TimeSpan ToTimeSpan(long amount) => TimeSpan.FromMilliseconds(amount * millisPerUnit);
    }

    public class Semaphore : Java.Lang.Object
    {
        private readonly SemaphoreSlim slim;

        public Semaphore(int permits)
        {
            slim = new SemaphoreSlim(permits);
        }

        public void Acquire() => slim.Wait();

        public bool TryAcquire(long timeout, TimeUnit unit) => slim.Wait(unit.ToTimeSpan(timeout));

        public void Release() => slim.Release();
    }
}

namespace Java.Nio
{
    public class ByteBuffer : Java.Lang.Object
    {
        private readonly byte[] data;
        private int position;

        private ByteBuffer(byte[] data)
        {
            this.data = data;
        }

        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);

        public int Capacity() => data.Length;

        public ByteBuffer Get(byte[] dst)
        {
            // When fewer bytes are left than dst.Length, Array.Copy throws an ArgumentException,
            // while Java throws BufferUnderflowException and transfers nothing.
            Array.Copy(data, position, dst, 0, dst.Length);
            position += dst.Length;
            return this;
        }
    }
}
