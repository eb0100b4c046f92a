using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MelvaDex.Droid.Custom.Base {
    /// <summary>
    /// Binds the views of one list row. One instance serves a whole adapter: before each new row is
    /// set up, the adapter gives it that row's binding context, so the bindings made in
    /// OnSetupRecyclerViewCell belong to that row.
    /// </summary>
    public abstract class BaseRecyclerViewCell : IMvxBindingContextOwner {
        public IMvxBindingContext BindingContext { get; set; }

        public abstract void OnSetupRecyclerViewCell(View root);
    }
}
