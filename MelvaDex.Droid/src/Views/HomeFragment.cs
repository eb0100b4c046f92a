/*
 * Shows the home items as a two-column grid inside the main view model's navigation host, without
 * adding the fragment to the back stack. Item binding and click handling come from the base
 * fragment.
 */
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MelvaDex.Core.ViewModels;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;

namespace MelvaDex.Droid.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, addToBackStack: false)]
	public class HomeFragment : BaseRecyclerViewFragment<HomeViewModel>
	{
		public override int TemplateId => Resource.Layout.view_homeview;
		public override string BindableItems => nameof(HomeViewModel.Items);
		public override string ItemClick => nameof(HomeViewModel.ItemSelectedCommand);

		protected override void OnSetupRecyclerView(BaseRecyclerView recyclerView)
		{
			recyclerView.SetLayoutManager(new GridLayoutManager(Context, 2));
			recyclerView.Adapter = new BaseRecyclerViewAdapter(new HomeCell(), BindingContext);
			// Turning off clipping lets items scroll into the 24-pixel padding set below.
			recyclerView.SetClipToPadding(false);

			int padding = 24;
			recyclerView.SetPadding(padding, padding, padding, padding);
		}
        
    }
}
