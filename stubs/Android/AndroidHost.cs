// The host's side of the stand-in phone (not an Android API): it starts the app, runs the activity stack and the UI queue, and feeds user input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Android.App
{
    /// <summary>
    /// What the phone and its OS do around the app. The host program (console or test) calls these
    /// members on one thread, which becomes the UI thread. Input methods (Tap, Back, …) run the input
    /// and then <see cref="Pump"/> the UI queue until it is idle. Activity starts and finishes are
    /// queued like on a device, so they take effect when the queue is pumped.
    /// </summary>
    public static class AndroidHost
    {
        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly object wakeLock = new object();
        private static int uiThreadId = -1;

        internal static readonly List<Dialog> DialogsShown = new List<Dialog>();

        /// <summary>The UI queue as a SynchronizationContext (give it to Xamarin.Essentials' MainThread).
        /// It is current while the host pumps or feeds input, so awaits in UI code resume on the queue.</summary>
        public static SynchronizationContext UiContext { get; } = new UiSynchronizationContext();

        public static bool IsUiThread => Environment.CurrentManagedThreadId == uiThreadId;

        public static Application Application { get; private set; }

        /// <summary>The activity stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => stack.ToArray();

        /// <summary>The top activity, or null once the app has closed.</summary>
        public static Activity Current => stack.LastOrDefault();

        /// <summary>Shown dialogs over the current activity, the top one last.</summary>
        public static IReadOnlyList<Dialog> OpenDialogs => DialogsShown.Where(d => !(d.Context is Activity a) || a == Current).ToArray();

        /// <summary>Intents no activity of the app handles (e.g. ACTION_VIEW of a PDF): another app would open them.</summary>
        public static List<Intent> ExternalIntents { get; } = new List<Intent>();

        public static Java.Util.Locale DeviceLocale
        {
            get => Content.Res.Resources.System.Configuration.Locale;
            set
            {
                Content.Res.Resources.System.Configuration.Locale = value;
                Java.Util.Locale.Default = value;
            }
        }

        public static Util.DisplayMetrics DisplayMetrics => Content.Res.Resources.System.DisplayMetrics;

        /// <summary>Registers the app's resources once: the res/ folder and the generated Resource class.</summary>
        public static void UseResources(string resDirectory, Type resourceClass) => ResourceTable.Use(resDirectory, resourceClass);

        /// <summary>Creates the application (its [Application] class, if any) and starts the launcher activity.</summary>
        public static void Start(Type launcherActivity)
        {
            Input(() =>
            {
                if (Application == null)
                {
                    var type = launcherActivity.Assembly.GetTypes().FirstOrDefault(t =>
                        typeof(Application).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<ApplicationAttribute>(false) != null);
                    var ctor = type?.GetConstructor(new[] { typeof(IntPtr), typeof(Runtime.JniHandleOwnership) });
                    Application = type == null ? new Application()
                        : ctor != null ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer })
                        : (Application)Activator.CreateInstance(type, true);
                    Application.Context = Application;
                    Application.OnCreate();
                }
                StartActivity(Application, new Intent(Application, launcherActivity) { Action = Intent.ActionMain });
            });
        }

        /// <summary>Runs queued UI work that is due until none is left; returns how many items ran.</summary>
        public static int Pump()
        {
            int total = 0;
            RunAsUi(() =>
            {
                int ran;
                do
                {
                    ran = 0;
                    Looper[] loopers;
                    lock (Looper.All)
                        loopers = Looper.All.ToArray();
                    foreach (var looper in loopers)
                        ran += looper.RunDue();
                    total += ran;
                }
                while (ran > 0);
            });
            return total;
        }

        /// <summary>Keeps pumping for the given time, also running work posted from other threads or delayed.</summary>
        public static void PumpFor(TimeSpan duration) => PumpUntil(() => false, duration);

        /// <summary>Pumps until the condition holds or the timeout passes; returns the condition.</summary>
        public static bool PumpUntil(Func<bool> condition, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                Pump();
                if (condition())
                    return true;
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                    return false;
                long next = Looper.All.ToArray().Select(l => l.MillisToNext()).Where(m => m >= 0).DefaultIfEmpty(long.MaxValue).Min();
                lock (wakeLock)
                    Monitor.Wait(wakeLock, (int)Math.Min(Math.Min(left.TotalMilliseconds, next), 50) + 1);
            }
        }

        internal static void Wake()
        {
            lock (wakeLock)
                Monitor.PulseAll(wakeLock);
        }

        /// <summary>The Back key: closes the top dialog if it may be cancelled, else goes to the activity.</summary>
        public static void Back() => Input(() =>
        {
            var dialog = OpenDialogs.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                    dialog.Cancel();
                return;
            }
            var activity = Current;
            if (activity != null && !activity.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)))
                activity.OnBackPressed();
        });

        /// <summary>The toolbar's navigation (up / close) button of the current activity.</summary>
        public static void NavigateUp() => Input(() => (Current as AndroidX.AppCompat.App.AppCompatActivity)?.SupportToolbar?.PerformNavigationClick());

        /// <summary>The user leaves the app (Home), does something elsewhere on the phone (e.g. changes its language
        /// in the phone's settings) and comes back: the top activity is paused and stopped, then started and resumed.</summary>
        public static void LeaveAndReturn(Action whileAway) => Input(() =>
        {
            var activity = Current;
            if (activity?.State == ActivityState.Resumed)
                activity.PerformPause();
            if (activity?.State == ActivityState.Paused)
                activity.PerformStop();
            whileAway?.Invoke();
            if (activity != null && stack.Contains(activity) && !activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
        });

        /// <summary>The current activity's options menu.</summary>
        public static IMenu Menu => Current?.OptionsMenu;

        /// <summary>Clicks the options-menu item whose title, id or icon name (e.g. "Home") is given.</summary>
        public static void ClickMenuItem(string titleIdOrIcon) => Input(() =>
        {
            var activity = Current ?? throw new InvalidOperationException("No activity.");
            var menu = (Menu)activity.OptionsMenu;
            var item = menu.Items.FirstOrDefault(i => i.Matches(titleIdOrIcon))
                ?? throw new InvalidOperationException($"No menu item \"{titleIdOrIcon}\".");
            if (item.ClickListener?.OnMenuItemClick(item) != true)
                activity.OnOptionsItemSelected(item);
        });

        /// <summary>Taps a view: the nearest clickable view from it upwards is clicked, if shown and enabled.</summary>
        public static bool Tap(View view)
        {
            bool clicked = false;
            Input(() =>
            {
                for (var v = view; v != null; v = v.Parent as View)
                    if (v.Clickable)
                    {
                        if (v.IsShown && v.Enabled)
                        {
                            if (v.Focusable)
                                v.RequestFocus();
                            clicked = v.PerformClick();
                        }
                        return;
                    }
            });
            return clicked;
        }

        /// <summary>Types into a text field: focuses it and replaces its text.</summary>
        public static void TypeText(Widget.TextView view, string text) => Input(() =>
        {
            view.RequestFocus();
            view.Text = text;
        });

        /// <summary>A horizontal swipe over a view (e.g. a pager): towards the next page, or back.</summary>
        public static void Swipe(View view, bool toNext) => Input(() =>
        {
            float from = DisplayMetrics.WidthPixels / 2f, to = toNext ? from - 400 : from + 400;
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, from, 0, 0));
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 50, MotionEventActions.Move, to, 0, 0));
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 100, MotionEventActions.Up, to, 0, 0));
        });

        /// <summary>Swipes a list row away through the list's ItemTouchHelper (direction e.g. ItemTouchHelper.Left).</summary>
        public static bool SwipeRow(RecyclerView list, int position, int direction)
        {
            bool swiped = false;
            Input(() => swiped = list.SwipeRow(position, direction));
            return swiped;
        }

        /// <summary>Points the camera at a photo: a still capture delivers this JPEG file's bytes, and the
        /// current activity's camera previews become available (so a camera screen opens its camera).</summary>
        public static void DeliverPhoto(string jpegFile) => Input(() =>
        {
            Hardware.Camera2.CameraManager.Scene = System.IO.File.ReadAllBytes(jpegFile);
            var views = new List<View> { Current?.ContentView };
            for (int i = 0; i < views.Count; i++)
                if (views[i] is TextureView texture)
                    texture.MakeAvailable();
                else if (views[i] is ViewGroup group)
                    for (int k = 0; k < group.ChildCount; k++)
                        views.Add(group.GetChildAt(k));
        });

        /// <summary>Shows an image to the QR scanner that scans now (if any): it decodes it and reports a code found.</summary>
        public static void DeliverQrImage(string imageFile)
        {
            var image = System.IO.File.ReadAllBytes(imageFile);
            Input(() => ZXing.Mobile.ZXingSurfaceView.Scanning?.Analyze(image));
        }

        /// <summary>The shown view with this id name (Resource.Id field): the top dialog is searched first.</summary>
        public static View FindView(string idName)
        {
            int id = ResourceTable.Find("id", idName) ?? throw new ArgumentException($"No id \"{idName}\".");
            foreach (var dialog in OpenDialogs.Reverse())
                if (dialog.ContentView?.FindViewById(id) is View found)
                    return found;
            return Current?.FindViewById(id);
        }

        /// <summary>The Resource.Id name of an id, or null.</summary>
        public static string IdName(int id) => ResourceTable.NameOf("id", id);

        /// <summary>Forgets the app: activities, dialogs, queued work, application (the resources stay).</summary>
        public static void Reset()
        {
            stack.Clear();
            DialogsShown.Clear();
            ExternalIntents.Clear();
            foreach (var looper in Looper.All.ToArray())
                looper.Clear();
            Application = null;
            Application.Context = null;
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = null;
        }

        internal static void StartActivity(Context from, Intent intent) => Looper.MainLooper.Enqueue(() => DoStart(intent), 0);

        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            Looper.MainLooper.Enqueue(() => DoFinish(activity), 0);
        }

        internal static void FinishAffinity(Activity activity)
        {
            int index = stack.IndexOf(activity);
            for (int i = index; i >= 0; i--)
                Finish(stack[i]);
            if (index < 0)
                Finish(activity);
        }

        private static void DoStart(Intent intent)
        {
            var type = intent.ActivityType;
            if (type == null)
            {
                ExternalIntents.Add(intent);
                return;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>(false);
            bool singleTop = attribute?.LaunchMode == Content.PM.LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop);

            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                while (stack.Count > 0)
                    Destroy(stack[stack.Count - 1]);
            }
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                int index = stack.FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
                if (index >= 0)
                {
                    while (stack.Count > index + 1)
                        Destroy(stack[stack.Count - 1]);
                    if (!singleTop)
                        Destroy(stack[index]);
                }
            }

            var top = Current;
            if (top != null && singleTop && top.GetType() == type && !top.IsFinishing)
            {
                if (top.State == ActivityState.Resumed)
                    top.PerformPause();
                top.PerformNewIntent(intent);
                top.PerformResume();
                return;
            }

            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            if (top != null && top.State == ActivityState.Resumed)
                top.PerformPause();
            stack.Add(activity);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();

            if (top != null && stack.Contains(top))
            {
                if (top.GetType().GetCustomAttribute<ActivityAttribute>(false)?.NoHistory == true || top.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true)
                {
                    top.IsFinishing = true;
                    Destroy(top);
                }
                else if (top.State == ActivityState.Paused)
                    top.PerformStop();
            }
        }

        private static void DoFinish(Activity activity)
        {
            if (activity.IsDestroyed || !stack.Contains(activity))
                return;
            bool wasTop = Current == activity;
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            stack.Remove(activity);
            var below = Current;
            if (wasTop && below != null && !below.IsFinishing && below.State != ActivityState.Resumed)
            {
                if (below.State != ActivityState.Paused)
                    below.PerformStart();
                below.PerformResume();
            }
            Destroy(activity);
        }

        /// <summary>Takes an activity down to destroyed and off the stack, closing its dialogs.</summary>
        private static void Destroy(Activity activity)
        {
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            if (activity.State == ActivityState.Started || activity.State == ActivityState.Paused)
                activity.PerformStop();
            stack.Remove(activity);
            foreach (var dialog in DialogsShown.Where(d => d.Context == activity).ToArray())
                dialog.Dismiss();
            if (!activity.IsDestroyed)
                activity.PerformDestroy();
        }

        /// <summary>Runs host input as the UI thread, then pumps.</summary>
        private static void Input(Action action)
        {
            RunAsUi(action);
            Pump();
        }

        private static void RunAsUi(Action action)
        {
            uiThreadId = Environment.CurrentManagedThreadId;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(UiContext);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private sealed class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Enqueue(() => d(state), 0);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsUiThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    Post(_ =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, null);
                    done.Wait();
                    if (error != null)
                        throw error;
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
