using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using MelvaDex.Core;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Droid.Views.Start;
using MvvmCross;
using Realms;
using Xamarin.Essentials;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace MelvaDex.Run
{
    /// <summary>How the phone is started: its data folder (a fresh one if null), device locale and backend address.</summary>
    public sealed class PhoneOptions
    {
        /// <summary>The app's data folder; a second start on the same folder finds what the first stored.</summary>
        public string DataDirectory { get; set; }

        /// <summary>The device locale, e.g. "en-GB" or "de-DE".</summary>
        public string Locale { get; set; } = "en-GB";

        /// <summary>The backend (stubs/Server), e.g. "http://127.0.0.1:5080"; null keeps Configuration.BaseUrl.</summary>
        public string Server { get; set; }
    }

    /// <summary>
    /// The phone's part: starts the app at its launcher activity in the stand-in host and takes the user's
    /// input one line at a time (see <see cref="Execute"/>), returning the screen once the UI is quiet.
    /// One phone at a time: the host and the app keep their state in statics.
    /// </summary>
    public sealed class Phone
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
        private static readonly TimeSpan SettleCap = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan TimerWait = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan TiltHold = TimeSpan.FromSeconds(1);
        private int externalIntentsShown;

        private Phone(string dataDirectory)
        {
            DataDirectory = dataDirectory;
        }

        public string DataDirectory { get; }

        /// <summary>Sets the phone up and starts the app at SplashScreen; returns once it has moved past the loading screen.</summary>
        public static Phone Start(PhoneOptions options = null)
        {
            options ??= new PhoneOptions();
            // The sync starts a blocking download per media file at once; a phone has the threads at hand.
            ThreadPool.SetMinThreads(64, 64);
            var phone = new Phone(options.DataDirectory ?? Path.Combine(Path.GetTempPath(), "melvadex-phone-" + Guid.NewGuid().ToString("N")));
            Directory.CreateDirectory(phone.DataDirectory);

            AndroidHost.Reset();
            FileSystem.AppDataDirectory = phone.DataDirectory;
            RealmConfiguration.DefaultConfiguration = new RealmConfiguration(Path.Combine(phone.DataDirectory, "default.realm"));
            MainThread.Context = AndroidHost.UiContext;
            AndroidHost.DeviceLocale = ParseLocale(options.Locale ?? "en-GB");
            // As on a phone, the app's culture is the device locale's when it starts.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo(options.Locale ?? "en-GB");
            if (options.Server != null)
            {
                Configuration.BaseUrl = options.Server.TrimEnd('/');
                Configuration.CatalogUrl = Configuration.BaseUrl + "/catalog/search?q={0}&lang={1}";
            }
            AndroidHost.UseResources(Path.Combine(AppContext.BaseDirectory, "Resources"), typeof(MelvaDex.Droid.Resource));

            AndroidHost.Start(typeof(SplashScreen));
            phone.WaitUntil(() => !(AndroidHost.Current is SplashScreen || AndroidHost.Current is LoadingActivity), TimeSpan.FromSeconds(60));
            phone.Settle(long.MaxValue);
            return phone;
        }

        /// <summary>
        /// Runs one input line and returns the screen after it:
        /// screen | tap &lt;id&gt; [row [id in the row]] | type &lt;id&gt; &lt;text&gt; | back | up | menu &lt;item&gt; |
        /// dialog &lt;button or item&gt; [text] | swipe &lt;list id&gt; &lt;row&gt; [left|right] | page &lt;pager id&gt; &lt;n&gt; |
        /// tilt &lt;x&gt; &lt;y&gt; &lt;z&gt; | rotate &lt;0|90|180|270&gt; | photo &lt;file&gt; | qr &lt;file&gt; | locale &lt;xx-YY&gt; |
        /// network on|off | wait &lt;ms&gt;. Input the user cannot give (an unknown id, a hidden view) throws ArgumentException.
        /// </summary>
        public string Execute(string line)
        {
            var words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0].ToLowerInvariant() : "screen";
            string Rest(int from) => string.Join(" ", words.Skip(from));
            void Need(int count)
            {
                if (words.Length < count)
                    throw new ArgumentException($"\"{command}\" needs {count - 1} argument(s).");
            }

            long timers = Timer.ActiveCount;
            switch (command)
            {
                case "screen":
                    break;
                case "tap":
                    Need(2);
                    Tap(words[1], words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : (int?)null, words.Length > 3 ? words[3] : null);
                    break;
                case "type":
                    Need(2);
                    Type(words[1], Rest(2));
                    break;
                case "back":
                    AndroidHost.Back();
                    break;
                case "up":
                    AndroidHost.NavigateUp();
                    break;
                case "menu":
                    Need(2);
                    var menu = AndroidHost.Menu;
                    var item = Enumerable.Range(0, menu?.Size() ?? 0).Select(menu.GetItem)
                        .FirstOrDefault(i => i.IsVisible && (string.Equals(i.Title, Rest(1), StringComparison.OrdinalIgnoreCase) || string.Equals(i.ToString(), Rest(1), StringComparison.OrdinalIgnoreCase)))
                        ?? throw new ArgumentException($"No menu item \"{Rest(1)}\".");
                    AndroidHost.ClickMenuItem(item.ToString());
                    break;
                case "dialog":
                    Need(2);
                    Dialog(Rest(1));
                    break;
                case "swipe":
                    Need(3);
                    if (!AndroidHost.SwipeRow(ListIn(Find(words[1])) ?? throw new ArgumentException($"\"{words[1]}\" is not a list."), int.Parse(words[2], CultureInfo.InvariantCulture),
                            words.Length > 3 && words[3].ToLowerInvariant() == "right" ? ItemTouchHelper.Right : ItemTouchHelper.Left))
                        throw new ArgumentException($"Row {words[2]} of {words[1]} cannot be swiped.");
                    break;
                case "page":
                    Need(3);
                    Page(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "tilt":
                    Need(4);
                    Hold(Float(words[1]), Float(words[2]), Float(words[3]));
                    break;
                case "rotate":
                    Need(2);
                    Rotate(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "photo":
                    Need(2);
                    Deliver("photo", Rest(1));
                    break;
                case "qr":
                    Need(2);
                    Deliver("qr", Rest(1));
                    break;
                case "locale":
                    Need(2);
                    var locale = ParseLocale(words[1]);
                    AndroidHost.LeaveAndReturn(() => AndroidHost.DeviceLocale = locale);
                    break;
                case "network":
                    Need(2);
                    Connectivity.NetworkAccess = words[1].ToLowerInvariant() == "off" ? NetworkAccess.None : NetworkAccess.Internet;
                    break;
                case "wait":
                    Need(2);
                    AndroidHost.PumpFor(TimeSpan.FromMilliseconds(int.Parse(words[1], CultureInfo.InvariantCulture)));
                    break;
                default:
                    throw new ArgumentException($"Unknown command \"{command}\".");
            }
            Settle(timers);
            var opened = AndroidHost.ExternalIntents.Skip(externalIntentsShown).Select(i => $"opened in another app: {i.Action} {i.Data}\n").ToArray();
            externalIntentsShown += opened.Length;
            return Screen() + string.Concat(opened);
        }

        /// <summary>Pumps until the screen shows the text; returns the screen, or throws with it after the timeout.</summary>
        public string WaitFor(string textOnScreen, int timeoutMs = 20000)
        {
            string screen = null;
            if (!WaitUntil(() => (screen = Screen()).Contains(textOnScreen), TimeSpan.FromMilliseconds(timeoutMs)))
                throw new TimeoutException($"\"{textOnScreen}\" not shown within {timeoutMs} ms. The screen:\n{screen}");
            return screen;
        }

        /// <summary>Pumps until the condition holds or the timeout passes; returns the condition.</summary>
        public bool WaitUntil(Func<bool> condition, TimeSpan timeout) => AndroidHost.PumpUntil(() => OnUi(condition), timeout);

        /// <summary>The view with this id name (dialogs first; a shown one before a hidden one, e.g. on another pager page), or an ArgumentException.</summary>
        public View Find(string id)
        {
            int number = IdOf(id);
            var roots = AndroidHost.OpenDialogs.Reverse().Select(d => d.ContentView).Append(AndroidHost.Current?.ContentView).Where(r => r != null).ToArray();
            return roots.SelectMany(r => WithId(r, number)).FirstOrDefault(v => v.IsShown) ?? AndroidHost.FindView(id)
                ?? throw new ArgumentException($"No view \"{id}\" on the screen.");
        }

        /// <summary>The view if it is a list, else the first list inside it.</summary>
        private static RecyclerView ListIn(View view)
        {
            if (view is RecyclerView list)
                return list;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    if (ListIn(group.GetChildAt(i)) is RecyclerView found)
                        return found;
            return null;
        }

        private static IEnumerable<View> WithId(View view, int id)
        {
            if (view.Id == id)
                yield return view;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var found in WithId(group.GetChildAt(i), id))
                        yield return found;
        }

        /// <summary>A service of the running app (its IoC).</summary>
        public T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        /// <summary>
        /// The screen as text: the activity with its title, its shown fragments, one line per shown view with an
        /// id, text or state (lists with their rows as the cells show them), the options menu, and open dialogs.
        /// </summary>
        public string Screen() => OnUi(() =>
        {
            var text = new StringBuilder();
            var activity = AndroidHost.Current;
            if (activity == null)
                return "(the app is closed)\n";
            text.Append("activity ").Append(activity.GetType().Name).Append(Quote(activity.Title));
            if ((activity as AppCompatActivity)?.SupportActionBar?.DisplayHomeAsUpEnabled == true)
                text.Append(" (up)");
            text.Append('\n');
            if (activity is FragmentActivity fragmentActivity)
                foreach (var fragment in fragmentActivity.SupportFragmentManager.Fragments)
                    if (fragment.View?.IsShown == true && !(fragment is DialogFragment))
                        text.Append("fragment ").Append(fragment.GetType().Name).Append(Quote(TitleOf(fragment))).Append('\n');
            if (activity.ContentView != null)
                PrintView(activity.ContentView, "", text);
            var menu = AndroidHost.Menu;
            if (menu != null && menu.Size() > 0)
            {
                var items = Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible).Select(i => i.ToString()).ToArray();
                if (items.Length > 0)
                    text.Append("menu: ").Append(string.Join(" | ", items)).Append('\n');
            }
            foreach (var dialog in AndroidHost.OpenDialogs)
                PrintDialog(dialog, text);
            return text.ToString();
        });

        private static void PrintDialog(Dialog dialog, StringBuilder text)
        {
            text.Append("dialog").Append(Quote(dialog.Title)).Append('\n');
            var alert = dialog as AlertDialog;
            if (!string.IsNullOrEmpty(alert?.Message))
                text.Append("  ").Append(OneLine(alert.Message)).Append('\n');
            if (alert != null)
                for (int i = 0; i < alert.Items.Count; i++)
                    text.Append("  (").Append(i).Append(") ").Append(OneLine(alert.Items[i])).Append('\n');
            if (dialog.ContentView != null)
                PrintView(dialog.ContentView, "  ", text);
            if (alert != null && alert.Buttons.Count > 0)
                text.Append("  buttons: ").Append(string.Join(" ", alert.Buttons.Select(b => "[" + b + "]"))).Append('\n');
        }

        /// <summary>One line per shown view worth showing, depth first; a list prints its rows, a pager its current page.</summary>
        private static void PrintView(View view, string indent, StringBuilder text)
        {
            if (!view.IsShown)
                return;
            string name = view.Id != View.NoId ? AndroidHost.IdName(view.Id) ?? view.Id.ToString(CultureInfo.InvariantCulture) : null;
            string state = view.Enabled ? "" : " (disabled)";
            void Line(string value) => text.Append(indent).Append(name ?? "-").Append(": ").Append(value).Append(state).Append('\n');

            switch (view)
            {
                case RecyclerView list:
                    // A list without an id of its own goes by its nearest holder's (e.g. a BaseRecyclerView frame).
                    for (var holder = list.Parent as View; name == null && holder != null; holder = holder.Parent as View)
                        if (holder.Id != View.NoId && ListIn(holder) == list)
                            name = AndroidHost.IdName(holder.Id);
                    var rows = list.Rows;
                    Line($"list of {rows.Count}");
                    for (int i = 0; i < rows.Count; i++)
                        text.Append(indent).Append("  [").Append(i).Append("] ").Append(RowText(rows[i].ItemView)).Append('\n');
                    return;
                case WebView web:
                    Line(web.Url ?? "(blank)");
                    return;
                case ViewPager pager:
                    Line($"page {pager.CurrentItem + 1} of {pager.Adapter?.Count ?? 0}");
                    break;
                case Toolbar toolbar:
                    if (!string.IsNullOrEmpty(toolbar.Title))
                        Line(OneLine(toolbar.Title));
                    else if (name != null && view.Clickable)
                        Line("(tap)");
                    break;
                case CompoundButton check:
                    Line((check.Checked ? "[x] " : "[ ] ") + OneLine(check.Text));
                    return;
                case EditText edit:
                    Line("\"" + OneLine(edit.Text) + "\"" + (edit.Text.Length == 0 && !string.IsNullOrEmpty(edit.Hint) ? " (hint: " + OneLine(edit.Hint) + ")" : ""));
                    return;
                case Button button:
                    if (button.Text.Length > 0 || name != null)
                        Line("[" + OneLine(button.Text) + "]");
                    return;
                case TextView label:
                    if (label.Text.Length > 0)
                        Line(OneLine(label.Text));
                    return;
                case RatingBar rating:
                    Line($"(rating {rating.Rating.ToString(CultureInfo.InvariantCulture)})");
                    return;
                case SeekBar seek:
                    Line($"(seek {seek.Progress})");
                    return;
                case ProgressBar _:
                    if (name != null)
                        Line("(progress)");
                    return;
                default:
                    if (name != null && view.Clickable)
                        Line("(tap)");
                    break;
            }
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    PrintView(group.GetChildAt(i), indent, text);
        }

        /// <summary>A list row as its cell shows it: its shown texts and checks, in order.</summary>
        private static string RowText(View row)
        {
            var parts = new List<string>();
            void Collect(View v)
            {
                if (!v.IsShown)
                    return;
                if (v is CompoundButton check)
                    parts.Add((check.Checked ? "[x] " : "[ ] ") + OneLine(check.Text));
                else if (v is TextView label && label.Text.Length > 0)
                    parts.Add(OneLine(label.Text));
                else if (v is ViewGroup group && !(v is RecyclerView))
                    for (int i = 0; i < group.ChildCount; i++)
                        Collect(group.GetChildAt(i));
            }
            Collect(row);
            return string.Join(" | ", parts);
        }

        private static string TitleOf(Fragment fragment) =>
            (fragment.GetType().GetProperty("ViewModel", typeof(MvvmCross.ViewModels.IMvxViewModel))?.GetValue(fragment) as BaseViewModel)?.Title;

        private static string Quote(string value) => string.IsNullOrEmpty(value) ? "" : " \"" + OneLine(value) + "\"";

        private static string OneLine(string value) => (value ?? "").Replace("\r\n", "\n").Replace("\n", "\\n");

        private void Tap(string id, int? row, string childId)
        {
            var view = Find(id);
            if (row != null)
            {
                var rows = (ListIn(view) ?? throw new ArgumentException($"\"{id}\" is not a list.")).Rows;
                if (row < 0 || row >= rows.Count)
                    throw new ArgumentException($"\"{id}\" has no row {row} (it has {rows.Count}).");
                view = rows[row.Value].ItemView;
                if (childId != null)
                    view = view.FindViewById(IdOf(childId)) ?? throw new ArgumentException($"Row {row} of \"{id}\" has no \"{childId}\".");
            }
            if (!view.IsShown)
                throw new ArgumentException($"\"{id}\" is not shown.");
            AndroidHost.Tap(view);
        }

        private void Type(string id, string value)
        {
            if (!(Find(id) is TextView field) || !field.IsShown)
                throw new ArgumentException($"\"{id}\" is not a shown text field.");
            AndroidHost.TypeText(field, value);
        }

        /// <summary>
        /// Presses the open dialog's button (its text, any case) or picks a list item (its text or number); with
        /// more words, the longest leading words naming a button press it after the rest is typed into the dialog's field.
        /// </summary>
        private void Dialog(string input)
        {
            var dialog = AndroidHost.OpenDialogs.LastOrDefault() as AlertDialog ?? throw new ArgumentException("No dialog with buttons is open.");
            var words = input.Split(' ');
            for (int n = words.Length; n >= 1; n--)
            {
                string head = string.Join(" ", words.Take(n)), tail = string.Join(" ", words.Skip(n));
                var button = dialog.Buttons.FirstOrDefault(b => string.Equals(b, head, StringComparison.OrdinalIgnoreCase));
                if (button != null)
                {
                    OnUi(() =>
                    {
                        if (tail.Length > 0)
                        {
                            var field = Fields(dialog.ContentView).FirstOrDefault() ?? throw new ArgumentException("The dialog has no text field.");
                            field.RequestFocus();
                            field.Text = tail;
                        }
                        dialog.PressButton(button);
                    });
                    return;
                }
            }
            var items = dialog.Items;
            int index = int.TryParse(input, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number
                : items.ToList().FindIndex(i => string.Equals(i, input, StringComparison.OrdinalIgnoreCase));
            if (index < 0 || index >= items.Count)
                throw new ArgumentException($"The dialog has no button or item \"{input}\".");
            OnUi(() => dialog.ChooseItem(index));
        }

        private static IEnumerable<EditText> Fields(View view)
        {
            if (view is EditText edit)
                yield return edit;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var field in Fields(group.GetChildAt(i)))
                        yield return field;
        }

        /// <summary>Swipes the pager a page at a time towards page n (1-based), as a finger would.</summary>
        private void Page(string id, int n)
        {
            if (!(Find(id) is ViewPager pager))
                throw new ArgumentException($"\"{id}\" is not a pager.");
            for (int tries = 0; pager.CurrentItem + 1 != n && tries < 20; tries++)
            {
                int before = pager.CurrentItem;
                AndroidHost.Swipe(pager, n > before + 1);
                if (pager.CurrentItem == before)
                    break;
            }
        }

        /// <summary>The phone held still at this angle for a moment: the reading comes again at the pace the app asked for.</summary>
        private static void Hold(float x, float y, float z)
        {
            for (var held = TimeSpan.Zero; held < TiltHold; held += Accelerometer.Interval)
            {
                OnUi(() => Accelerometer.Feed(x, y, z));
                AndroidHost.PumpFor(Accelerometer.Interval);
            }
        }

        private static void Rotate(int degrees)
        {
            var info = DeviceDisplay.MainDisplayInfo;
            bool landscape = degrees == 90 || degrees == 270;
            double shortSide = Math.Min(info.Width, info.Height), longSide = Math.Max(info.Width, info.Height);
            var rotation = degrees switch
            {
                0 => DisplayRotation.Rotation0,
                90 => DisplayRotation.Rotation90,
                180 => DisplayRotation.Rotation180,
                270 => DisplayRotation.Rotation270,
                _ => throw new ArgumentException("rotate takes 0, 90, 180 or 270."),
            };
            DeviceDisplay.MainDisplayInfo = new DisplayInfo(landscape ? longSide : shortSide, landscape ? shortSide : longSide, info.Density,
                landscape ? DisplayOrientation.Landscape : DisplayOrientation.Portrait, rotation);
        }

        /// <summary>Hands a picture file to the camera (photo) or the QR scanner (qr) through the host.</summary>
        private static void Deliver(string what, string file)
        {
            if (!File.Exists(file))
                throw new ArgumentException($"No file \"{file}\".");
            if (what == "photo")
                AndroidHost.DeliverPhoto(Path.GetFullPath(file));
            else
                AndroidHost.DeliverQrImage(Path.GetFullPath(file));
        }

        private int IdOf(string name) =>
            (int?)typeof(MelvaDex.Droid.Resource.Id).GetField(name)?.GetValue(null) ?? throw new ArgumentException($"No id \"{name}\".");

        /// <summary>
        /// Pumps until no work ran, nothing is queued for the pool, no timer started since <paramref name="timers"/> was
        /// counted is pending (for up to <see cref="TimerWait"/>: a delay before the UI changes), and the screen stayed the
        /// same for a short moment (with a cap).
        /// </summary>
        private void Settle(long timers)
        {
            var started = DateTime.UtcNow;
            var deadline = started + SettleCap;
            var quietSince = DateTime.UtcNow;
            string last = null;
            while (DateTime.UtcNow < deadline)
            {
                int ran = AndroidHost.Pump();
                string screen = Screen();
                bool timerPending = Timer.ActiveCount > timers && DateTime.UtcNow - started < TimerWait;
                if (ran > 0 || screen != last || ThreadPool.PendingWorkItemCount > 0 || timerPending)
                {
                    quietSince = DateTime.UtcNow;
                    last = screen;
                }
                else if (DateTime.UtcNow - quietSince >= Quiet)
                    return;
                Thread.Sleep(5);
            }
        }

        private static void OnUi(Action action) => OnUi(() =>
        {
            action();
            return true;
        });

        /// <summary>Runs on the host thread with the UI queue as the current context, as the host's own input does.</summary>
        private static T OnUi<T>(Func<T> func)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(AndroidHost.UiContext);
            try
            {
                return func();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        private static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        private static Java.Util.Locale ParseLocale(string tag)
        {
            var parts = tag.Replace('_', '-').Split('-');
            return new Java.Util.Locale(parts[0], parts.Length > 1 ? parts[1] : "");
        }
    }
}
