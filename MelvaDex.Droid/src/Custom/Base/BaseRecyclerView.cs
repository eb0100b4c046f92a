/*
 * Puts an MvvmCross recycler list in a frame so that a separate view can take its place while the
 * bound source yields no items. Only ItemsSource does more than forward to the inner list: it
 * moves the CollectionChanged handler from the old source to the new one. UpdateEmptyView alone
 * sets visibility. It runs on a source swap, on each collection change and when an empty view is
 * set, and it then shows exactly one of the two children.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;

namespace MelvaDex.Droid.Custom.Base {
    /// <summary>
    /// A frame holding an MvxRecyclerView and, once set, an empty view that shows while the bound
    /// list has no items. List members are passed on to the inner MvxRecyclerView.
    /// </summary>
    [Register("melvadex.droid.custom.base.BaseRecyclerView")]
    public class BaseRecyclerView : FrameLayout {
        /// <summary>
        /// Null until SetEmptyView is called; while it is null, UpdateEmptyView returns at once and
        /// the list stays visible.
        /// </summary>
        private View emptyView;

        public MvxRecyclerView MvxRecyclerView { get; }

        public BaseRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) {
            // The layout's attributes (its id among them) stay on this frame, not on the inner list.
            MvxRecyclerView = new MvxRecyclerView(context, null);
            AddView(MvxRecyclerView, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public IMvxRecyclerAdapter Adapter {
            get => MvxRecyclerView.Adapter;
            set => MvxRecyclerView.Adapter = value;
        }

        public int ItemTemplateId {
            get => MvxRecyclerView.ItemTemplateId;
            set => MvxRecyclerView.ItemTemplateId = value;
        }

        public IEnumerable ItemsSource {
            get => MvxRecyclerView.ItemsSource;
            set {
                // The old source is unhooked first, or its later changes would still toggle this
                // view's empty state.
                if (MvxRecyclerView.ItemsSource is INotifyCollectionChanged old) {
                    old.CollectionChanged -= OnItemsChanged;
                }
                MvxRecyclerView.ItemsSource = value;
                if (value is INotifyCollectionChanged observable) {
                    observable.CollectionChanged += OnItemsChanged;
                }
                // A source that does not raise CollectionChanged is checked only here, so items
                // added to it later leave the empty view showing.
                UpdateEmptyView();
            }
        }

        public ICommand ItemClick {
            get => MvxRecyclerView.ItemClick;
            set => MvxRecyclerView.ItemClick = value;
        }

        public ICommand ItemLongClick {
            get => MvxRecyclerView.ItemLongClick;
            set => MvxRecyclerView.ItemLongClick = value;
        }

        public void SetLayoutManager(RecyclerView.LayoutManager layoutManager) => MvxRecyclerView.SetLayoutManager(layoutManager);

        public void AddItemDecoration(RecyclerView.ItemDecoration decoration) => MvxRecyclerView.AddItemDecoration(decoration);

        /// <summary>
        /// The padding goes to the inner list, so with clipping off the items scroll through it.
        /// </summary>
        public new void SetPadding(int left, int top, int right, int bottom) => MvxRecyclerView.SetPadding(left, top, right, bottom);

        /// <summary>
        /// Declared with new, like SetPadding, so both reach the inner list only through a
        /// BaseRecyclerView reference; a call typed as View acts on the frame instead.
        /// </summary>
        public new void SetClipToPadding(bool clipToPadding) => MvxRecyclerView.SetClipToPadding(clipToPadding);

        public void SetEmptyView(View view) {
            // The earlier empty view is taken out so that the frame never holds two.
            if (emptyView != null) {
                RemoveView(emptyView);
            }
            emptyView = view;
            AddView(emptyView, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            UpdateEmptyView();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => UpdateEmptyView();

        private void UpdateEmptyView() {
            if (emptyView == null) {
                return;
            }
            // Only the first element is asked for. A null source gives null ?? false, so empty is
            // true; a source with one item makes MoveNext true, so empty is false.
            bool empty = !(ItemsSource?.GetEnumerator().MoveNext() ?? false);
            emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            MvxRecyclerView.Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
