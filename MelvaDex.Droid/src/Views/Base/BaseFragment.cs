/*
 * Abstract MvvmCross fragment bases. The untyped one inflates the subclass layout through the
 * binding inflater, so bindings declared in the layout attach to the fragment's view model. The
 * typed one exposes that view model with its own type and binds the host activity's title to the
 * view model's Title once the view exists.
 */
using MelvaDex.Core.ViewModels.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Android.OS;
using Android.Views;

namespace MelvaDex.Droid.Views.Base
{
	public abstract class BaseFragment : MvxFragment
	{
		protected abstract int LayoutId { get; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// The base view is discarded, and the new view is inflated with a null parent, so it
			// is not attached here.
			return this.BindingInflate(LayoutId, null);
		}
	}

	public abstract class BaseFragment<VM> : BaseFragment where VM : BaseViewModel
	{
		public new VM ViewModel
		{
			get => (VM)base.ViewModel;
			set => base.ViewModel = value;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			BindTitle();
			return view;
		}

		private void BindTitle()
		{
			var set = this.CreateBindingSet<BaseFragment, VM>();
			// The target is the host Activity, so the fragment must be attached when OnCreateView
			// runs.
			set.Bind(Activity).For(act => act.Title).To(vm => vm.Title);
			set.Apply();
		}
	}
}
