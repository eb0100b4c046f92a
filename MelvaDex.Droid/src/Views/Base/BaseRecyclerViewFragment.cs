/*
 * A base fragment that inflates the shared recycler-view layout and sets the item template. It
 * binds the list's items, and optionally its click and long-click, to view-model paths that
 * subclasses supply as strings. It then passes the list to a subclass hook.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Droid.Custom.Base;
using MvvmCross.Binding.BindingContext;

namespace MelvaDex.Droid.Views.Base
{
	public abstract class BaseRecyclerViewFragment<VM> : BaseFragment<VM> where VM : BaseViewModel
	{
		protected override int LayoutId => Resource.Layout.recyclerview;

		public BaseRecyclerView RecyclerView;

		public abstract int TemplateId { get; }

		public virtual string ItemClick { get; }

		public virtual string ItemLongClick { get; }

		public abstract string BindableItems { get; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			RecyclerView = view.FindViewById<BaseRecyclerView>(Resource.Id.rv);
			// The template comes from the subclass and is assigned before any bindings are created
			// or applied.
			RecyclerView.ItemTemplateId = TemplateId;

			var set = this.CreateBindingSet<BaseRecyclerViewFragment<VM>, VM>();

			set.Bind(RecyclerView).For(rv => rv.ItemsSource).To(BindableItems);
			// A null or empty name skips the binding, and both click properties default to null,
			// so a subclass opts in only to the click handling it needs.
			if (!string.IsNullOrEmpty(ItemClick)) set.Bind(RecyclerView).For(rv => rv.ItemClick).To(ItemClick);
			if (!string.IsNullOrEmpty(ItemLongClick)) set.Bind(RecyclerView).For(rv => rv.ItemLongClick).To(ItemLongClick);
			
			set.Apply();

			// The hook runs after Apply, so subclasses receive a list whose items source is
			// already bound.
			OnSetupRecyclerView(RecyclerView);

			return view;
		}

		protected abstract void OnSetupRecyclerView(BaseRecyclerView recyclerView);
	}
}
