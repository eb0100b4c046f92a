// Stand-in for Android.OS (not served here): one UI message queue the host pumps, handlers posting to it, bundles.
using System;
using System.Collections.Generic;
using System.Threading;
using Java.Lang;

namespace Android.OS
{
    /// <summary>A message queue. The main looper is the single UI thread's queue; the host runs it with
    /// <see cref="Android.App.AndroidHost.Pump"/>. Work posted from any thread waits there until pumped.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        internal static readonly List<Looper> All = new List<Looper>();
        private readonly List<(long due, long seq, Action action)> queue = new List<(long, long, Action)>();
        private long seq;
        private bool quit;

        internal Looper()
        {
            lock (All)
                All.Add(this);
        }

        public static Looper MainLooper { get; } = new Looper();

        /// <summary>The main looper on the UI thread, else null (other threads have no looper here).</summary>
        public static Looper MyLooper() => App.AndroidHost.IsUiThread ? MainLooper : null;

        public bool IsCurrentThread => this == MainLooper && App.AndroidHost.IsUiThread;

        public void Quit()
        {
            QuitSafely();
        }

        public void QuitSafely()
        {
            lock (queue)
            {
                quit = true;
                queue.Clear();
            }
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (queue)
            {
                if (quit)
                    return;
                queue.Add((Environment.TickCount64 + System.Math.Max(0, delayMillis), seq++, action));
            }
            App.AndroidHost.Wake();
        }

        /// <summary>Runs the work that is due, one item at a time, until none is due; returns how many ran.</summary>
        internal int RunDue()
        {
            int ran = 0;
            while (true)
            {
                Action next = null;
                lock (queue)
                {
                    long now = Environment.TickCount64;
                    int best = -1;
                    for (int i = 0; i < queue.Count; i++)
                        if (queue[i].due <= now && (best < 0 || queue[i].due < queue[best].due || (queue[i].due == queue[best].due && queue[i].seq < queue[best].seq)))
                            best = i;
                    if (best >= 0)
                    {
                        next = queue[best].action;
                        queue.RemoveAt(best);
                    }
                }
                if (next == null)
                    return ran;
                ran++;
                next();
            }
        }

        /// <summary>Milliseconds until the next delayed item is due, or -1 when the queue is empty.</summary>
        internal long MillisToNext()
        {
            lock (queue)
            {
                if (queue.Count == 0)
                    return -1;
                long min = long.MaxValue;
                foreach (var item in queue)
                    min = System.Math.Min(min, item.due);
                return System.Math.Max(0, min - Environment.TickCount64);
            }
        }

        internal void Clear()
        {
            lock (queue)
                queue.Clear();
        }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            Looper = looper ?? throw new ArgumentNullException(nameof(looper));
        }

        public Looper Looper { get; }

        public bool Post(Action action) => PostDelayed(action, 0);

        public bool Post(IRunnable runnable) => PostDelayed(runnable.Run, 0);

        public bool PostDelayed(IRunnable runnable, long delayMillis) => PostDelayed(runnable.Run, delayMillis);

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.Enqueue(action, delayMillis);
            return true;
        }
    }

    /// <summary>A background looper. Its queue is drained by the host's pump on the UI thread, so the
    /// whole app stays single-threaded and deterministic.</summary>
    public class HandlerThread : Java.Lang.Thread
    {
        public HandlerThread(string name) : base(name)
        {
        }

        public Looper Looper { get; } = new Looper();

        public bool Quit()
        {
            Looper.Quit();
            return true;
        }

        public bool QuitSafely()
        {
            Looper.QuitSafely();
            return true;
        }
    }

    /// <summary>Saved state and extras: a plain key/value map.</summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public bool ContainsKey(string key) => values.ContainsKey(key);

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;

        public void PutInt(string key, int value) => values[key] = value;

        public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public void PutBoolean(string key, bool value) => values[key] = value;

        public bool GetBoolean(string key, bool defaultValue = false) => values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;

        public ICollection<string> KeySet() => values.Keys;
    }

    public interface IBinder : Runtime.IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
