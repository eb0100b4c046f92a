// Stand-in for MvvmCross 8 DroidX.RecyclerView (not served here): the bindable list, its adapter (one binding context per row, the item as its data context) and the row holder.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView
{
    using AndroidRecyclerView = global::AndroidX.RecyclerView.Widget.RecyclerView;

    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        int ItemTemplateId { get; set; }
        ICommand ItemClick { get; set; }
        ICommand ItemLongClick { get; set; }
        object GetItem(int position);
    }

    /// <summary>
    /// A RecyclerView whose items come from ItemsSource, each row inflated from ItemTemplateId. Its list members are
    /// kept by the adapter; a newly set adapter takes over those it has not set itself.
    /// </summary>
    public class MvxRecyclerView : AndroidRecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetLayoutManager(new LinearLayoutManager(context));
            // The attributes go only to the base view, unlike MvvmCross, which reads the item
            // template id from them, so ItemTemplateId stays 0 here until code sets it.
            Adapter = new MvxRecyclerAdapter(new MvxAndroidBindingContext(new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context))));
        }

        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing != null && value != null && !ReferenceEquals(existing, value))
                {
                    if (value.ItemsSource == null)
                        value.ItemsSource = existing.ItemsSource;
                    if (value.ItemTemplateId == 0)
                        value.ItemTemplateId = existing.ItemTemplateId;
                    if (value.ItemClick == null)
                        value.ItemClick = existing.ItemClick;
                    if (value.ItemLongClick == null)
                        value.ItemLongClick = existing.ItemLongClick;
                    existing.ItemsSource = null;
                }
                SetAdapter((AndroidRecyclerView.Adapter)value);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set => Adapter.ItemClick = value;
        }

        public ICommand ItemLongClick
        {
            get => Adapter?.ItemLongClick;
            set => Adapter.ItemLongClick = value;
        }
    }

    /// <summary>
    /// Rows are inflated from ItemTemplateId with a binding context of their own, whose data context is the row's item;
    /// a tap on a row runs ItemClick with its item (ItemLongClick on a long press). Collection changes re-lay the rows.
    /// </summary>
    public class MvxRecyclerAdapter : AndroidRecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable itemsSource;
        private int itemTemplateId;
        private ICommand itemClick;
        private ICommand itemLongClick;

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext) => BindingContext = bindingContext;

        public IMvxAndroidBindingContext BindingContext { get; }

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                if (ReferenceEquals(itemsSource, value))
                    return;
                if (itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnItemsSourceCollectionChanged;
                itemsSource = value;
                if (itemsSource is INotifyCollectionChanged observable)
                    observable.CollectionChanged += OnItemsSourceCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public int ItemTemplateId
        {
            get => itemTemplateId;
            set
            {
                itemTemplateId = value;
                NotifyDataSetChanged();
            }
        }

        /// <summary>Setting it re-binds the rows, which then run it when tapped.</summary>
        public ICommand ItemClick
        {
            get => itemClick;
            set
            {
                itemClick = value;
                NotifyDataSetChanged();
            }
        }

        public ICommand ItemLongClick
        {
            get => itemLongClick;
            set
            {
                itemLongClick = value;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => itemsSource is ICollection collection ? collection.Count : itemsSource?.Cast<object>().Count() ?? 0;

        public virtual object GetItem(int position) => itemsSource is IList list ? list[position] : itemsSource?.Cast<object>().ElementAt(position);

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => MvxAndroidMainThreadDispatcher.Run(NotifyDataSetChanged);

        public override AndroidRecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The list's own context inflates (the owner's may be gone: a replaced fragment's list still lays out).
            var itemBindingContext = new MvxAndroidBindingContext(new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(parent.Context)));
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext);
        }

        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(ItemTemplateId, parent, false);

        public override void OnBindViewHolder(AndroidRecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (MvxRecyclerViewHolder)holder;
            viewHolder.DataContext = GetItem(position);
            if (itemClick != null && !viewHolder.ClickHooked)
            {
                viewHolder.ClickHooked = true;
                viewHolder.ItemView.Click += (s, e) => Execute(itemClick, viewHolder.DataContext);
            }
            if (itemLongClick != null && !viewHolder.LongClickHooked)
            {
                viewHolder.LongClickHooked = true;
                viewHolder.ItemView.LongClick += (s, e) => Execute(itemLongClick, viewHolder.DataContext);
            }
        }

        /// <summary>A row that leaves the list drops its bindings.</summary>
        public override void OnViewRecycled(Java.Lang.Object holder) => (holder as MvxRecyclerViewHolder)?.BindingContext.ClearAllBindings();

        private static void Execute(ICommand command, object item)
        {
            if (command != null && command.CanExecute(item))
                command.Execute(item);
        }
    }

    public class MvxRecyclerViewHolder : AndroidRecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        internal bool ClickHooked;
        internal bool LongClickHooked;

        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView) => BindingContext = context;

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }
}
