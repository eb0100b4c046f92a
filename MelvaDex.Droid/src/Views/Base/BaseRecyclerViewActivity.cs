/*
 * Generic list-screen activity built on a shared recycler view layout. Subclasses supply only the
 * item template, the view model path for items and optional command paths for click and long
 * click. All bindings are built from these strings and applied together, and then the subclass
 * gets the configured recycler view for extra setup.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Droid.Custom.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using Android.OS;

namespace MelvaDex.Droid.Views.Base
{
	public abstract class BaseRecyclerViewActivity<VM> : BaseToolbarActivity<VM> where VM : BaseViewModel
	{
		private BaseRecyclerView RecyclerView;

		public abstract int TemplateId { get; }
		public abstract string BindableItems { get; }
		protected abstract void OnSetupRecyclerView(BaseRecyclerView recyclerView);
		/// <summary>
		/// Returning null or an empty string skips that binding.
		/// </summary>
		public virtual string ItemClick => null;
		public virtual string ItemLongClick => null;

		protected override int LayoutId => Resource.Layout.Base_RecyclerView_Layout;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			RecyclerView = FindViewById<BaseRecyclerView>(Resource.Id.recyclerView);
			RecyclerView.ItemTemplateId = TemplateId;

			var bindingSet = this.CreateBindingSet<BaseRecyclerViewActivity<VM>, VM>();

			// BindableItems is a property path string rather than an expression, so a misspelt
			// path is not caught when compiling.
			bindingSet.Bind(RecyclerView)
				      .For(rv => rv.ItemsSource)
				      .To(BindableItems);

			if (!string.IsNullOrEmpty(ItemClick))
			{
				bindingSet.Bind(RecyclerView)
						  .For(rv => rv.ItemClick)
						  .To(ItemClick);
			}

			if (!string.IsNullOrEmpty(ItemLongClick))
			{
				bindingSet.Bind(RecyclerView)
						  .For(rv => rv.ItemLongClick)
						  .To(ItemLongClick);
			}

			bindingSet.Apply();

			// Runs after Apply, so the subclass works on a recycler view whose bindings are
			// already in place.
			OnSetupRecyclerView(RecyclerView);
		}
	}
}
