// Stand-in for Android.App (not served here): the application, activities with their lifecycle, and dialogs; the stack itself is run by AndroidHost.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// Imitates the Android.App types so that AndroidHost can run activities and dialogs without a
    /// device. The attributes only hold values. Application keeps lifecycle callbacks and Dispatch
    /// calls each one over a copy of the list, so a callback may unregister itself while being
    /// called. Each Perform method of Activity is called by the host: it runs the matching On hook,
    /// records the state and calls MoveFragments. Fragments are moved to 2 on create and stop, 3 on
    /// start and pause, 4 on resume and 0 on destroy, after the hook going up and before it going
    /// down. A dialog joins AndroidHost.DialogsShown when shown and leaves it when hidden, and
    /// pressing an AlertDialog button or choosing a list item runs the handler and then dismisses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        /// <summary>The activity is finished as soon as another one starts on top of it.</summary>
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Theme { get; set; }
        public bool AllowBackup { get; set; }
    }

    public class Application : Context
    {
        private readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The running application (null before the host starts the app).</summary>
        public static Context Context { get; internal set; }

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Remove(callback);

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            foreach (var callback in callbacks.ToArray())
                call(callback);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    /// <summary>A screen. <see cref="AndroidHost"/> creates it from an <see cref="Intent"/> and drives its lifecycle.</summary>
    public class Activity : Context
    {
        private LayoutInflater layoutInflater;
        private Menu optionsMenu;

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Intent Intent { get; set; }

        public Application Application => AndroidHost.Application;

        public string Title { get; set; }

        public ScreenOrientation RequestedOrientation { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        internal ActivityState State { get; set; }

        /// <summary>Host-facing: the root of the view tree given to SetContentView.</summary>
        public View ContentView { get; private set; }

        public View CurrentFocus { get; internal set; }

        public LayoutInflater LayoutInflater => layoutInflater ??= new LayoutInflater(this);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view) => ContentView = view;

        public View FindViewById(int id) => ContentView?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>Runs now when called on the UI thread, else queues the action for it.</summary>
        public void RunOnUiThread(Action action)
        {
            if (AndroidHost.IsUiThread)
                action();
            else
                Looper.MainLooper.Enqueue(action, 0);
        }

        /// <summary>Every permission is granted on this device.</summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        /// <summary>Granted at once: the answer is posted to <see cref="OnRequestPermissionsResult"/>.</summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Looper.MainLooper.Enqueue(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => Permission.Granted)), 0);

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void Finish() => AndroidHost.Finish(this);

        public void FinishAffinity() => AndroidHost.FinishAffinity(this);

        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnStart() => Application?.Dispatch(c => c.OnActivityStarted(this));

        protected virtual void OnResume() => Application?.Dispatch(c => c.OnActivityResumed(this));

        protected virtual void OnPause() => Application?.Dispatch(c => c.OnActivityPaused(this));

        protected virtual void OnStop() => Application?.Dispatch(c => c.OnActivityStopped(this));

        protected virtual void OnDestroy() => Application?.Dispatch(c => c.OnActivityDestroyed(this));

        public virtual void OnBackPressed() => Finish();

        /// <summary>False means not handled: for Back the host then calls <see cref="OnBackPressed"/>.</summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public void InvalidateOptionsMenu() => optionsMenu = null;

        /// <summary>The options menu, built on first use through <see cref="OnCreateOptionsMenu"/>.</summary>
        internal IMenu OptionsMenu
        {
            get
            {
                if (optionsMenu == null)
                {
                    var menu = new Menu(this);
                    optionsMenu = OnCreateOptionsMenu(menu) ? menu : new Menu(this);
                }
                return optionsMenu;
            }
        }

        /// <summary>Fragment state the host lifecycle allows (0 none … 4 resumed); FragmentActivity moves its fragments.</summary>
        internal virtual void MoveFragments(int state)
        {
        }

        internal void PerformCreate(Bundle bundle)
        {
            OnCreate(bundle);
            State = ActivityState.Created;
            MoveFragments(2);
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformStart()
        {
            if (State == ActivityState.Stopped)
                OnRestart();
            OnStart();
            State = ActivityState.Started;
            MoveFragments(3);
        }

        internal void PerformResume()
        {
            OnResume();
            State = ActivityState.Resumed;
            MoveFragments(4);
        }

        internal void PerformPause()
        {
            MoveFragments(3);
            OnPause();
            State = ActivityState.Paused;
        }

        internal void PerformStop()
        {
            MoveFragments(2);
            OnStop();
            State = ActivityState.Stopped;
        }

        internal void PerformDestroy()
        {
            MoveFragments(0);
            OnDestroy();
            State = ActivityState.Destroyed;
            IsDestroyed = true;
        }
    }

    /// <summary>A window over the current screen. Shown dialogs are listed in <see cref="AndroidHost.OpenDialogs"/>.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        /// <summary>Host-facing: whether Back (or a tap outside) may close it.</summary>
        public bool Cancelable { get; private set; } = true;

        /// <summary>Host-facing.</summary>
        public string Title { get; private set; }

        /// <summary>Host-facing: the custom view shown in the dialog.</summary>
        public View ContentView { get; private set; }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public virtual void SetTitle(string title) => Title = title;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public void SetContentView(View view) => ContentView = view;

        /// <summary>
        /// Empty in this stub. On Android, Create builds the dialog's window at once without
        /// showing it.
        /// </summary>
        public void Create()
        {
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            AndroidHost.DialogsShown.Add(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            Hide();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Off screen until shown again (no dismiss).</summary>
        public void Hide()
        {
            IsShowing = false;
            AndroidHost.DialogsShown.Remove(this);
        }

        public void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        private readonly Dictionary<DialogButtonType, (string text, EventHandler<DialogClickEventArgs> handler)> buttons =
            new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();
        private IListAdapter adapter;
        private EventHandler<DialogClickEventArgs> itemHandler;

        protected internal AlertDialog(Context context) : base(context)
        {
        }

        /// <summary>Host-facing.</summary>
        public string Message { get; private set; }

        /// <summary>Host-facing: the texts of the list items, if the dialog is a list.</summary>
        public IReadOnlyList<string> Items
        {
            get
            {
                var items = new List<string>();
                for (int i = 0; i < (adapter?.Count ?? 0); i++)
                    items.Add(adapter.GetItem(i)?.ToString());
                return items;
            }
        }

        /// <summary>Host-facing: the shown buttons (those with a text), positive, negative, neutral.</summary>
        public IReadOnlyList<string> Buttons
        {
            get
            {
                var texts = new List<string>();
                foreach (var which in new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral })
                    if (buttons.TryGetValue(which, out var b) && !string.IsNullOrEmpty(b.text))
                        texts.Add(b.text);
                return texts;
            }
        }

        public void SetMessage(string message) => Message = message;

        public void SetView(View view) => SetContentView(view);

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => buttons[DialogButtonType.Positive] = (text, handler);

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => buttons[DialogButtonType.Negative] = (text, handler);

        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => buttons[DialogButtonType.Neutral] = (text, handler);

        internal void SetList(IListAdapter listAdapter, EventHandler<DialogClickEventArgs> handler)
        {
            adapter = listAdapter;
            itemHandler = handler;
        }

        /// <summary>Host-facing: presses a shown button, then the dialog closes.</summary>
        public void PressButton(DialogButtonType which)
        {
            if (!buttons.TryGetValue(which, out var b) || string.IsNullOrEmpty(b.text))
                throw new InvalidOperationException($"The dialog has no {which} button.");
            b.handler?.Invoke(this, new DialogClickEventArgs((int)which));
            Dismiss();
        }

        /// <summary>Host-facing: presses the shown button with this text.</summary>
        public void PressButton(string text)
        {
            foreach (var pair in buttons)
                if (!string.IsNullOrEmpty(pair.Value.text) && pair.Value.text == text)
                {
                    PressButton(pair.Key);
                    return;
                }
            throw new InvalidOperationException($"The dialog has no button \"{text}\".");
        }

        /// <summary>Host-facing: presses the shown button at this index of <see cref="Buttons"/>.</summary>
        public void PressButtonAt(int index) => PressButton(Buttons[index]);

        /// <summary>Host-facing: picks a list item, then the dialog closes.</summary>
        public void ChooseItem(int position)
        {
            if (position < 0 || position >= (adapter?.Count ?? 0))
                throw new ArgumentOutOfRangeException(nameof(position));
            itemHandler?.Invoke(this, new DialogClickEventArgs(position));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                dialog.SetTitle(title);
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.SetMessage(message);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                dialog.SetCancelable(cancelable);
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.SetView(view);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton(text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton2(text, handler);
                return this;
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton3(text, handler);
                return this;
            }

            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetList(adapter, handler);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                var adapter = new ArrayAdapter<string>(dialog.Context, Resource.Layout.SimpleListItem1);
                foreach (var item in items)
                    adapter.Add(item);
                dialog.SetList(adapter, handler);
                return this;
            }

            /// <summary>
            /// Gives back the single dialog the builder has been filling, so every call returns the
            /// same instance and later builder calls still change it. On Android each Create builds
            /// a new AlertDialog.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    /// <summary>Its "OK" button reports the time it holds; the host may change it with <see cref="UpdateTime"/>.</summary>
    public class TimePickerDialog : AlertDialog
    {
        private int hour;
        private int minute;

        /// <summary>
        /// In this stub is24HourView is ignored, and the button texts are fixed to "OK" and
        /// "Cancel". On Android the flag sets the clock format of the picker.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            UpdateTime(hourOfDay, minute);
            SetButton("OK", (s, e) => callBack?.Invoke(this, new TimeSetEventArgs(hour, this.minute)));
            SetButton2("Cancel", null);
        }

        public void UpdateTime(int hourOfDay, int minuteOfHour)
        {
            hour = hourOfDay;
            minute = minuteOfHour;
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute)
            {
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }

    /// <summary>Its "OK" button reports the date it holds (month 0-based); the host may change it with <see cref="UpdateDate"/>.</summary>
    public class DatePickerDialog : AlertDialog
    {
        private int year;
        private int month;
        private int day;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton("OK", (s, e) => callBack?.Invoke(this, new DateSetEventArgs(this.year, month, day)));
            SetButton2("Cancel", null);
        }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            this.year = year;
            this.month = month;
            day = dayOfMonth;
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int month, int dayOfMonth)
            {
                Year = year;
                Month = month;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }
            public int Month { get; }
            public int DayOfMonth { get; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        /// <summary>
        /// In this stub this is only a stored flag with no effect. On Android it switches the
        /// dialog's progress bar between indeterminate and measured progress.
        /// </summary>
        public bool Indeterminate { get; set; }
    }
}
