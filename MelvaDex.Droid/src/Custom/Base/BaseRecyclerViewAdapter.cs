using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MelvaDex.Droid.Custom.Base {
    /// <summary>
    /// A recycler adapter whose rows are bound by a cell: each new row is inflated with its own
    /// binding context, which the cell then uses to bind that row's views.
    /// </summary>
    public class BaseRecyclerViewAdapter : MvxRecyclerAdapter {
        private readonly BaseRecyclerViewCell cell;

        public BaseRecyclerViewAdapter(BaseRecyclerViewCell cell, IMvxBindingContext bindingContext) : base((IMvxAndroidBindingContext)bindingContext) {
            this.cell = cell;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
            var holder = (MvxRecyclerViewHolder)base.OnCreateViewHolder(parent, viewType);
            cell.BindingContext = holder.BindingContext;
            cell.OnSetupRecyclerViewCell(holder.ItemView);
            return holder;
        }
    }
}
