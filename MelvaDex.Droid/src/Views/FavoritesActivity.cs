/*
 * Lists favorites in a portrait activity with dividers between rows and swipe-to-delete, binding
 * items and item selection through the base recycler activity. An inflated placeholder with a
 * bound title and SVG icon is shown when the list is empty.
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
    public class FavoritesActivity : BaseRecyclerViewActivity<FavoritesViewModel>
    {
        public override int TemplateId => Resource.Layout.view_favoritesview;
        public override string BindableItems => nameof(FavoritesViewModel.Items);
        public override string ItemClick => nameof(FavoritesViewModel.ItemSelectedCommand);

        protected override void OnSetupRecyclerView(BaseRecyclerView recyclerView)
        {
            var emptyView = LayoutInflater.Inflate(Resource.Layout.view_empty, null);
            var emptyViewText = emptyView.FindViewById<TextView>(Resource.Id.empty_view_text);
            // Unlike the configurator screen, this uses the SVG variant of the cached image view;
            // width 64 sets the SVG render size.
            var emptyViewImage = emptyView.FindViewById<FFImageLoading.Cross.MvxSvgCachedImageView>(Resource.Id.empty_view_icon);
            emptyViewImage.CacheType = CacheType.All;
            emptyViewImage.CustomDataResolver = new SvgDataResolver(width: 64);

            recyclerView.SetEmptyView(emptyView);
            var itemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
            recyclerView.AddItemDecoration(itemDecoration);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.Adapter = new BaseRecyclerViewAdapter(new FavoriteCell(), BindingContext);

            // Swiping a row calls the view model's Delete with the argument the swipe helper
            // supplies and shows the trash drawable. The helper attaches to the inner
            // MvxRecyclerView, not the wrapper.
            new ItemTouchHelper(new BaseSwipeHelper(recyclerView.MvxRecyclerView, (i) => this.ViewModel.Delete(i), Resource.Drawable.trash)).AttachToRecyclerView(recyclerView.MvxRecyclerView);

            var set = this.CreateBindingSet<FavoritesActivity, FavoritesViewModel>();
            set.Bind(emptyViewText).To(vm => vm.EmptyTitle);
            // Binds by property name string here; the converter turns the icon id into an image
            // path.
            set.Bind(emptyViewImage).For("ImagePath").To(vm => vm.EmptyIconId).WithConversion<MediaIdToPathValueConverter>();
            set.Apply();
        }
    }
}
