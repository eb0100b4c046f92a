/*
 * Shows the configurator list in a portrait activity, binding the view model's items and item
 * command through the base recycler activity. When the list is empty, an inflated placeholder
 * shows a title and an SVG icon bound from the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Cache;
using FFImageLoading.Svg.Platform;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewModels;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;

namespace MelvaDex.Droid.Views
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class ConfiguratorActivity : BaseRecyclerViewActivity<ConfiguratorViewModel>
	{
		public override int TemplateId => Resource.Layout.view_configuratorview;
        public override string BindableItems => nameof(ConfiguratorViewModel.Items);
		public override string ItemClick => nameof(ConfiguratorViewModel.ItemSelectedCommand);

        protected override void OnSetupRecyclerView(BaseRecyclerView recyclerView)
        {
            // Inflated without a parent; the recycler view takes it as its empty view below.
            var emptyView = LayoutInflater.Inflate(Resource.Layout.view_empty, null);
            var emptyViewText = emptyView.FindViewById<TextView>(Resource.Id.empty_view_text);
            var emptyViewImage = emptyView.FindViewById<FFImageLoading.Cross.MvxCachedImageView>(Resource.Id.empty_view_icon);

            emptyViewImage.CacheType = CacheType.All;
			// The icon path comes from MediaIdToPathValueConverter below and is rendered as SVG at
			// width 64.
			emptyViewImage.CustomDataResolver = new SvgDataResolver(width: 64);

            recyclerView.SetEmptyView(emptyView);
			recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.Adapter = new BaseRecyclerViewAdapter(new ConfiguratorCell(), BindingContext);
			// With clipping off, items scroll through the 24-pixel padding instead of being cut at
			// its edge.
			recyclerView.SetClipToPadding(false);

            int padding = 24;
			recyclerView.SetPadding(padding, padding, padding, padding);

            var set = this.CreateBindingSet<ConfiguratorActivity, ConfiguratorViewModel>();
            set.Bind(emptyViewText).To(vm => vm.EmptyTitle);
            set.Bind(emptyViewImage).For(v => v.ImagePath).To(vm => vm.EmptyIconId).WithConversion<MediaIdToPathValueConverter>();
            set.Apply();
        }
    }
}
