// Stand-in for the AndroidX libraries the app calls (not served here): AppCompat, Core, CoordinatorLayout, DrawerLayout, Fragment, RecyclerView, ViewPager.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Fragment.App.FragmentActivity
    {
        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal Toolbar SupportToolbar { get; private set; }

        /// <summary>Null until a toolbar is set (the app's themes have no action bar of their own).</summary>
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Toolbar toolbar)
        {
            SupportToolbar = toolbar;
            SupportActionBar = toolbar == null ? null : new ActionBar();
            if (toolbar != null)
                toolbar.Owner = this;
        }

        /// <summary>False: there is no parent activity to go up to.</summary>
        public virtual bool OnSupportNavigateUp() => false;

        /// <summary>The toolbar's navigation button without a handler of its own: the "home" menu item, then up.</summary>
        internal void NavigateUpFromToolbar()
        {
            if (!OnOptionsItemSelected(new Android.Views.MenuItem(this, Android.Resource.Id.Home, null)) && SupportActionBar?.DisplayHomeAsUpEnabled == true)
                OnSupportNavigateUp();
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar()
        {
        }

        /// <summary>Host-facing: the toolbar shows an up button.</summary>
        public bool DisplayHomeAsUpEnabled { get; private set; }

        /// <summary>Host-facing: the toolbar shows the activity title.</summary>
        public bool DisplayShowTitleEnabled { get; private set; } = true;

        /// <summary>
        /// The argument is ignored and nothing changes, whereas AppCompat's ActionBar enables or
        /// disables the home button.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

        public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitleEnabled = showTitle;
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal App.AppCompatActivity Owner { get; set; }

        public string Title { get; set; }

        public Drawable NavigationIcon { get; private set; }

        public void SetNavigationIcon(int resId) => NavigationIcon = Resources.GetDrawable(resId);

        public void SetNavigationIcon(Drawable icon) => NavigationIcon = icon;

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        /// <summary>The navigation (up / close) button is pressed; see <see cref="AndroidHost.NavigateUp"/>.</summary>
        internal void PerformNavigationClick()
        {
            if (NavigationClick != null)
                NavigationClick(this, new NavigationClickEventArgs(this));
            else
                Owner?.NavigateUpFromToolbar();
        }

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(View view)
            {
                View = view;
            }

            public View View { get; }
        }
    }
}

namespace AndroidX.AppCompat.Content.Res
{
    public static class AppCompatResources
    {
        public static Drawable GetDrawable(Context context, int resId) => context.Resources.GetDrawable(resId);
    }
}

namespace AndroidX.Core.Content
{
    /// <summary>Resource values are inert: colours 0, drawables unloaded.</summary>
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);

        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
    }
}

namespace AndroidX.Core.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }
}

namespace AndroidX.Core.Widget
{
    /// <summary>Never scrolls (there is no layout), so ScrollChange is not raised.</summary>
    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

#pragma warning disable CS0067 // declared for the app; never raised here
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
#pragma warning restore CS0067

        public class ScrollChangeEventArgs : EventArgs
        {
            /// <summary>
            /// The view and both old scroll positions are dropped, whereas the AndroidX binding's
            /// event args also carry them.
            /// </summary>
            public ScrollChangeEventArgs(global::Android.Views.View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                ScrollX = scrollX;
                ScrollY = scrollY;
            }

            public int ScrollX { get; }
            public int ScrollY { get; }
        }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    /// <summary>Its children with a layout_gravity are drawers: not shown while closed.</summary>
    public class DrawerLayout : ViewGroup
    {
        private bool open;

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// One flag stands for every drawer and the gravity or view is ignored. After any drawer is
        /// opened, IsDrawerOpen is true for every gravity, whereas DrawerLayout tracks each drawer
        /// separately.
        /// </summary>
        public void OpenDrawer(int gravity) => open = true;

        public void OpenDrawer(View drawerView) => open = true;

        public void CloseDrawer(int gravity) => open = false;

        public void CloseDrawer(View drawerView) => open = false;

        public void CloseDrawers() => open = false;

        public bool IsDrawerOpen(int drawerGravity) => open;

        public bool IsDrawerOpen(View drawer) => open;

        internal override bool IsChildShown(View child) => open || child.LayoutParameters.Gravity == 0;
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        /// <summary>Pops the fragment back stack first.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        internal override void MoveFragments(int state) => SupportFragmentManager.MoveTo(state);
    }

    /// <summary>A part of a screen. Its lifecycle follows its activity (see <see cref="FragmentManager"/>).</summary>
    public class Fragment : Java.Lang.Object
    {
        internal int State;

        public Fragment()
        {
        }

        public FragmentActivity Activity { get; internal set; }

        public Context Context => Activity;

        public Resources Resources => Activity?.Resources ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.");

        public LayoutInflater LayoutInflater => Activity?.LayoutInflater;

        public View View { get; internal set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        /// <summary>The id of the container view, 0 if none.</summary>
        public int Id { get; internal set; }

        public FragmentManager ParentFragmentManager { get; internal set; }

        public FragmentManager FragmentManager => ParentFragmentManager;

        public bool IsAdded => ParentFragmentManager != null && Activity != null;

        public bool IsResumed => State == 4;

        public virtual bool UserVisibleHint { get; set; } = true;

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");

        public Context RequireContext() => RequireActivity();

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }
    }

    /// <summary>A fragment shown in a <see cref="Android.App.Dialog"/> (listed in <see cref="AndroidHost.OpenDialogs"/>).</summary>
    public class DialogFragment : Fragment
    {
        private bool dismissed;

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss()
        {
            if (dismissed)
                return;
            dismissed = true;
            ParentFragmentManager?.BeginTransaction().Remove(this).Commit();
        }

        internal void CreateDialog()
        {
            Dialog = OnCreateDialog(null);
            Dialog.SetContentView(View);
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += (s, e) => Dismiss();
        }
    }

    /// <summary>
    /// Adds and removes fragments and moves them through their lifecycle as far as the activity is:
    /// attached/created while it is being created, view created (put into its container) once it is
    /// created, then started and resumed with it. Transactions run at once on Commit (a device runs
    /// them on the next loop of the UI queue).
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity host;
        private readonly List<Fragment> added = new List<Fragment>();
        private readonly List<List<(bool add, Fragment fragment, int containerId, string tag)>> backStack =
            new List<List<(bool, Fragment, int, string)>>();
        private int hostState = 1;

        internal FragmentManager(FragmentActivity host)
        {
            this.host = host;
        }

        public IList<Fragment> Fragments => added.ToList();

        public int BackStackEntryCount => backStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.Id == id);

        public bool ExecutePendingTransactions() => false;

        /// <summary>
        /// Pops at once, whereas AndroidX's PopBackStack only enqueues the pop for a later pass of
        /// the UI queue.
        /// </summary>
        public void PopBackStack() => PopBackStackImmediate();

        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0)
                return false;
            var ops = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            for (int i = ops.Count - 1; i >= 0; i--)
                Apply(!ops[i].add, ops[i].fragment, ops[i].containerId, ops[i].tag);
            return true;
        }

        internal void Execute(List<(bool replace, bool add, Fragment fragment, int containerId, string tag)> ops, bool addToBackStack)
        {
            var done = new List<(bool, Fragment, int, string)>();
            foreach (var op in ops)
            {
                if (op.replace)
                    foreach (var old in added.Where(f => f.Id == op.containerId && f != op.fragment).ToArray())
                    {
                        Apply(false, old, old.Id, old.Tag);
                        done.Add((false, old, old.Id, old.Tag));
                    }
                Apply(op.add, op.fragment, op.containerId, op.tag);
                done.Add((op.add, op.fragment, op.containerId, op.tag));
            }
            if (addToBackStack)
                backStack.Add(done);
        }

        internal void MoveTo(int state)
        {
            hostState = state;
            foreach (var fragment in added.ToArray())
                MoveToState(fragment, state);
        }

        private void Apply(bool add, Fragment fragment, int containerId, string tag)
        {
            if (add)
            {
                if (added.Contains(fragment))
                    throw new Java.Lang.IllegalStateException($"Fragment already added: {fragment}");
                fragment.Id = containerId;
                fragment.Tag = tag ?? fragment.Tag;
                fragment.ParentFragmentManager = this;
                added.Add(fragment);
                MoveToState(fragment, hostState);
            }
            else if (added.Remove(fragment))
            {
                MoveToState(fragment, 0);
                fragment.ParentFragmentManager = null;
            }
        }

        private void MoveToState(Fragment f, int target)
        {
            if (f.State < 1 && target >= 1)
            {
                f.Activity = host;
                f.OnAttach(host);
                f.OnCreate(null);
                f.State = 1;
            }
            if (f.State < 2 && target >= 2)
            {
                ViewGroup container = null;
                if (f.Id != 0)
                    container = host.FindViewById(f.Id) as ViewGroup
                        ?? throw new Java.Lang.IllegalArgumentException($"No view found for id {AndroidHost.IdName(f.Id) ?? f.Id.ToString()} for fragment {f.GetType().Name}");
                f.View = f.OnCreateView(host.LayoutInflater, container, null);
                if (f.View != null)
                {
                    container?.AddView(f.View);
                    f.OnViewCreated(f.View, null);
                }
                f.State = 2;
                (f as DialogFragment)?.CreateDialog();
            }
            if (f.State < 3 && target >= 3)
            {
                f.OnStart();
                f.State = 3;
                (f as DialogFragment)?.Dialog?.Show();
            }
            if (f.State < 4 && target >= 4)
            {
                f.OnResume();
                f.State = 4;
            }
            if (f.State > 3 && target <= 3)
            {
                f.OnPause();
                f.State = 3;
            }
            if (f.State > 2 && target <= 2)
            {
                (f as DialogFragment)?.Dialog?.Hide();
                f.OnStop();
                f.State = 2;
            }
            if (f.State > 1 && target <= 1)
            {
                f.OnDestroyView();
                (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
                (f as DialogFragment)?.Dialog?.Dismiss();
                f.View = null;
                f.State = 1;
            }
            if (f.State > 0 && target <= 0)
            {
                f.OnDestroy();
                f.OnDetach();
                f.Activity = null;
                f.State = 0;
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<(bool replace, bool add, Fragment fragment, int containerId, string tag)> ops =
            new List<(bool, bool, Fragment, int, string)>();
        private bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add((false, true, fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add((true, true, fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add((false, false, fragment, fragment.Id, fragment.Tag));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            // The name is not kept, whereas AndroidX stores it on the back stack entry.
            addToBackStack = true;
            return this;
        }

        public int Commit()
        {
            manager.Execute(ops, addToBackStack);
            // Always returns 0, whereas AndroidX returns the back stack entry's identifier after
            // AddToBackStack and a negative number otherwise. A second Commit here runs the same
            // operations again, whereas AndroidX throws IllegalStateException.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow() => Commit();

        public void CommitNowAllowingStateLoss() => Commit();
    }

    /// <summary>Pages are fragments added to the pager; the shown one gets UserVisibleHint true, the others false.</summary>
    public abstract class FragmentStatePagerAdapter : ViewPager.Widget.PagerAdapter
    {
        private readonly FragmentManager manager;
        private readonly Dictionary<int, Fragment> fragments = new Dictionary<int, Fragment>();
        private Fragment primary;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (fragments.TryGetValue(position, out var fragment))
                return fragment;
            fragment = GetItem(position);
            fragment.UserVisibleHint = false;
            fragments[position] = fragment;
            // Each page is committed at once in its own transaction, whereas AndroidX's adapter
            // gathers the pages into one transaction and commits it in FinishUpdate.
            manager.BeginTransaction().Add(container.Id, fragment).CommitNowAllowingStateLoss();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            // No state is saved for the removed page, so GetItem builds it afresh next time,
            // whereas AndroidX saves the fragment's instance state and restores it.
            fragments.Remove(position);
            manager.BeginTransaction().Remove((Fragment)@object).CommitNowAllowingStateLoss();
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = (Fragment)@object;
            if (fragment == primary)
                return;
            if (primary != null)
                primary.UserVisibleHint = false;
            fragment.UserVisibleHint = true;
            primary = fragment;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// A list: one row (view holder) per adapter position, all created and bound — there is no
    /// scrolling window. Adapter changes re-lay the rows on the UI queue; <see cref="Rows"/> gives
    /// them up to date (host: print them, tap a row's ItemView, swipe a row).
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        private readonly List<ViewHolder> rows = new List<ViewHolder>();
        private readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        private readonly Observer observer;
        private Adapter adapter;
        private LayoutManager layoutManager;
        private bool dirty;

        public RecyclerView(Context context) : this(context, null)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            observer = new Observer(this);
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs)
        {
        }

        internal ItemTouchHelper TouchHelper { get; set; }

        /// <summary>Host-facing: the rows, laid out now if the adapter changed.</summary>
        public IReadOnlyList<ViewHolder> Rows
        {
            get
            {
                LayoutRows();
                return rows.ToArray();
            }
        }

        public virtual void SetAdapter(Adapter newAdapter)
        {
            if (adapter != null)
            {
                adapter.UnregisterAdapterDataObserver(observer);
                while (rows.Count > 0)
                    RemoveRow(rows.Count - 1);
                adapter.OnDetachedFromRecyclerView(this);
            }
            adapter = newAdapter;
            if (adapter != null)
            {
                adapter.RegisterAdapterDataObserver(observer);
                adapter.OnAttachedToRecyclerView(this);
            }
            MarkDirty();
        }

        public Adapter GetAdapter() => adapter;

        /// <summary>
        /// The manager is only stored, and rows are laid out the same way with any manager or with
        /// none, whereas AndroidX lays out nothing without a layout manager.
        /// </summary>
        public virtual void SetLayoutManager(LayoutManager layout) => layoutManager = layout;

        public LayoutManager GetLayoutManager() => layoutManager;

        /// <summary>
        /// The decoration is kept but is never drawn or asked for item offsets.
        /// </summary>
        public virtual void AddItemDecoration(ItemDecoration decor) => decorations.Add(decor);

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < Rows.Count ? rows[position] : null;

        public ViewHolder GetChildViewHolder(View child) => rows.FirstOrDefault(r => r.ItemView == child);

        internal void MarkDirty()
        {
            if (dirty)
                return;
            dirty = true;
            Post(LayoutRows);
        }

        private void LayoutRows()
        {
            if (!dirty)
                return;
            dirty = false;
            int count = adapter?.ItemCount ?? 0;
            while (rows.Count > count)
                RemoveRow(rows.Count - 1);
            for (int i = 0; i < count; i++)
            {
                int type = adapter.GetItemViewType(i);
                if (i < rows.Count && rows[i].ItemViewType != type)
                    RemoveRow(i);
                if (i >= rows.Count || rows[i].ItemViewType != type)
                {
                    var holder = adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                    rows.Insert(i, holder);
                    AddView(holder.ItemView, i);
                    adapter.OnViewAttachedToWindow(holder);
                }
                rows[i].Position = i;
                adapter.OnBindViewHolder(rows[i], i);
            }
        }

        private void RemoveRow(int index)
        {
            var holder = rows[index];
            rows.RemoveAt(index);
            RemoveView(holder.ItemView);
            adapter.OnViewDetachedFromWindow(holder);
            adapter.OnViewRecycled(holder);
            holder.Position = NoPosition;
        }

        /// <summary>A row swiped in a direction, if the attached ItemTouchHelper's callback allows it.</summary>
        internal bool SwipeRow(int position, int direction)
        {
            var holder = FindViewHolderForAdapterPosition(position);
            var callback = TouchHelper?.TouchCallback;
            if (holder == null || callback == null)
                return false;
            int swipe = (callback.GetMovementFlags(this, holder) >> 8) & 0xFF;
            int relative = direction == ItemTouchHelper.Left ? ItemTouchHelper.Start : direction == ItemTouchHelper.Right ? ItemTouchHelper.End : 0;
            if ((swipe & (direction | relative)) == 0)
                return false;
            callback.OnSwiped(holder, direction);
            callback.ClearView(this, holder);
            return true;
        }

        private sealed class Observer : AdapterDataObserver
        {
            private readonly RecyclerView owner;

            public Observer(RecyclerView owner)
            {
                this.owner = owner;
            }

            public override void OnChanged() => owner.MarkDirty();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int Position = NoPosition;

            protected ViewHolder(View itemView)
            {
                // A null view throws ArgumentNullException, whereas AndroidX throws
                // IllegalArgumentException.
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            }

            public View ItemView { get; }

            public int AdapterPosition => Position;

            public int BindingAdapterPosition => Position;

            public int LayoutPosition => Position;

            public int ItemViewType { get; internal set; }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<AdapterDataObserver> observers = new List<AdapterDataObserver>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder)
            {
            }

            public virtual void OnViewRecycled(Java.Lang.Object holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
            {
            }

            public void RegisterAdapterDataObserver(AdapterDataObserver observer) => observers.Add(observer);

            public void UnregisterAdapterDataObserver(AdapterDataObserver observer) => observers.Remove(observer);

            public void NotifyDataSetChanged() => Notify(o => o.OnChanged());

            public void NotifyItemChanged(int position) => Notify(o => o.OnItemRangeChanged(position, 1));

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Notify(o => o.OnItemRangeChanged(positionStart, itemCount));

            public void NotifyItemInserted(int position) => Notify(o => o.OnItemRangeInserted(position, 1));

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Notify(o => o.OnItemRangeInserted(positionStart, itemCount));

            public void NotifyItemRemoved(int position) => Notify(o => o.OnItemRangeRemoved(position, 1));

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Notify(o => o.OnItemRangeRemoved(positionStart, itemCount));

            public void NotifyItemMoved(int fromPosition, int toPosition) => Notify(o => o.OnItemRangeMoved(fromPosition, toPosition, 1));

            private void Notify(Action<AdapterDataObserver> call)
            {
                foreach (var observer in observers.ToArray())
                    call(observer);
            }
        }

        /// <summary>Each range change defaults to <see cref="OnChanged"/>.</summary>
        public abstract class AdapterDataObserver : Java.Lang.Object
        {
            public virtual void OnChanged()
            {
            }

            /// <summary>
            /// Here every range change defaults to OnChanged, whereas AndroidX's range methods do
            /// nothing by default.
            /// </summary>
            public virtual void OnItemRangeChanged(int positionStart, int itemCount) => OnChanged();

            public virtual void OnItemRangeInserted(int positionStart, int itemCount) => OnChanged();

            public virtual void OnItemRangeRemoved(int positionStart, int itemCount) => OnChanged();

            public virtual void OnItemRangeMoved(int fromPosition, int toPosition, int itemCount) => OnChanged();
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        /// <summary>
        /// reverseLayout is ignored and the orientation is not checked, whereas AndroidX throws
        /// IllegalArgumentException for any value other than Horizontal or Vertical.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// Any span count is kept, whereas AndroidX throws IllegalArgumentException for a count
        /// below 1.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// Both arguments are ignored and no divider is drawn, whereas AndroidX loads the theme's
        /// list divider and throws for an orientation other than Horizontal or Vertical.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation)
        {
        }
    }

    /// <summary>Swipes come from the host (<see cref="AndroidHost.SwipeRow"/>) and go to the callback's OnSwiped.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        public ItemTouchHelper(Callback callback)
        {
            TouchCallback = callback;
        }

        internal Callback TouchCallback { get; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            // A null list is ignored and the helper stays on its old list, whereas AndroidX
            // detaches it.
            if (recyclerView != null)
                recyclerView.TouchHelper = this;
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            /// <summary>Not called: nothing is drawn.</summary>
            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
            }

            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
            }

            public static int MakeMovementFlags(int dragFlags, int swipeFlags) =>
                MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);

            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);
        }

        public abstract class SimpleCallback : Callback
        {
            private readonly int dragDirs;
            private readonly int swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs)
            {
                this.dragDirs = dragDirs;
                this.swipeDirs = swipeDirs;
            }

            public virtual int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => swipeDirs;

            public virtual int GetDragDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => dragDirs;

            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) =>
                MakeMovementFlags(GetDragDirs(recyclerView, viewHolder), GetSwipeDirs(recyclerView, viewHolder));
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Pages come from the adapter once the pager is first laid out (on the UI queue after the adapter is
    /// set): the current page and one on each side are instantiated and kept. Changing CurrentItem (by code
    /// or a host swipe) raises PageSelected then PageScrolled for the new page. Page transformers and
    /// fake drags are inert.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private PagerAdapter adapter;
        private int current;
        private bool populated;
        private float downX;
        private float lastX;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Changed -= OnAdapterChanged;
                    foreach (var item in items)
                        adapter.DestroyItem(this, item.Key, item.Value);
                    items.Clear();
                }
                adapter = value;
                current = 0;
                populated = false;
                if (adapter == null)
                    return;
                adapter.Changed += OnAdapterChanged;
                var laidOut = adapter;
                Post(() =>
                {
                    if (adapter != laidOut || populated)
                        return;
                    populated = true;
                    Populate();
                    DispatchScrolled();
                });
            }
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// There is no lower bound: a limit of 0 makes Populate keep only the current page, whereas
        /// AndroidX raises any value below 1 to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        /// <summary>
        /// The margin is only stored, so pages get no gap.
        /// </summary>
        public int PageMargin { get; set; }

        public event EventHandler<PageScrolledEventArgs> PageScrolled;

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>
        /// smoothScroll is ignored. The page changes at once, and PageScrolled only ever reports an
        /// offset of 0.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0)
                return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            if (item == current && populated)
                return;
            current = item;
            if (!populated)
                return;
            Populate();
            foreach (var listener in listeners.ToArray())
                listener.OnPageSelected(current);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(current));
            DispatchScrolled();
        }

        /// <summary>Only the current page is on screen.</summary>
        internal override bool IsChildShown(View child) => adapter != null && items.TryGetValue(current, out var item) && adapter.IsViewFromObject(child, item);

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => listeners.Remove(listener);

        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer)
        {
        }

        public bool BeginFakeDrag() => true;

        public void FakeDragBy(float xOffset)
        {
        }

        public void EndFakeDrag()
        {
        }

        /// <summary>A horizontal drag of more than 50 px turns one page (left: next, right: previous).</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    downX = lastX = e.GetX();
                    break;
                case MotionEventActions.Move:
                    lastX = e.GetX();
                    break;
                case MotionEventActions.Up:
                    float dx = lastX - downX;
                    if (Math.Abs(dx) > 50)
                        SetCurrentItem(current + (dx < 0 ? 1 : -1), true);
                    break;
            }
            return true;
        }

        private void Populate()
        {
            adapter.StartUpdate(this);
            for (int i = Math.Max(0, current - OffscreenPageLimit); i <= Math.Min(adapter.Count - 1, current + OffscreenPageLimit); i++)
                if (!items.ContainsKey(i))
                    items[i] = adapter.InstantiateItem(this, i);
            adapter.SetPrimaryItem(this, current, items[current]);
            adapter.FinishUpdate(this);
        }

        private void DispatchScrolled()
        {
            foreach (var listener in listeners.ToArray())
                listener.OnPageScrolled(current, 0f, 0);
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(current, 0f, 0));
        }

        private void OnAdapterChanged()
        {
            if (populated)
                Post(() =>
                {
                    // Existing pages are kept because GetItemPosition is never asked. A page the
                    // adapter reports as PositionNone is not destroyed and rebuilt, as AndroidX's
                    // pager would do.
                    current = Math.Max(0, Math.Min(current, adapter.Count - 1));
                    if (adapter.Count > 0)
                        Populate();
                });
        }

        public interface IOnPageChangeListener
        {
            /// <summary>
            /// This pager never calls it, whereas AndroidX reports the dragging, settling and idle
            /// states through it.
            /// </summary>
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public interface IPageTransformer
        {
            void TransformPage(View page, float position);
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels)
            {
                Position = position;
                PositionOffset = positionOffset;
                PositionOffsetPixels = positionOffsetPixels;
            }

            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        internal event Action Changed;

        public abstract int Count { get; }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) =>
            throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) =>
            throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public void NotifyDataSetChanged() => Changed?.Invoke();
    }
}
