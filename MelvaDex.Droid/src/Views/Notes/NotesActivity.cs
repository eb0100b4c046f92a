/*
 * Lists notes in a recycler view that uses NoteCell items, dividers and an empty-state view. The
 * list items, item click, add button and empty-state text and icon are bound to the view model. A
 * swipe helper is attached to the inner list and is given ViewModel.Delete and a trash drawable. A
 * single menu item navigates home.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;
using FFImageLoading.Cache;
using FFImageLoading.Cross;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;
using MelvaDex.Core.Converters;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewModels.Tools.Notes;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;
using Resource = MelvaDex.Droid.Resource;
using MelvaDex.Droid.Extensions;
using MvvmCross.Binding.BindingContext;

namespace MelvaDex.Droid.Views.Notes
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class NotesActivity : BaseToolbarActivity<NotesViewModel>, IMenuItemOnMenuItemClickListener
	{
		protected override int LayoutId => Resource.Layout.activity_notes;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var recyclerView = FindViewById<BaseRecyclerView>(Resource.Id.rv);
			// The adapter is built from NoteCell and the activity's BindingContext. The item
			// template is assigned right after it.
			recyclerView.Adapter = new BaseRecyclerViewAdapter(new NoteCell(), BindingContext);
			recyclerView.ItemTemplateId = Resource.Layout.item_note;

			// The empty view is inflated with no parent and registered through SetEmptyView. Its
			// title and image are looked up first so they can be bound below.
			var emptyView = LayoutInflater.Inflate(Resource.Layout.empty_view, null);
			var emptyTitle = emptyView.FindViewById<TextView>(Resource.Id.tv_list_empty_title);
			var emptyImg = emptyView.FindViewById<MvxCachedImageView>(Resource.Id.iv_list_empty_icon);

			// Caching is turned off for this image, and it is resolved through an SVG data
			// resolver.
			emptyImg.CacheType = CacheType.None;
			emptyImg.CustomDataResolver = new SvgDataResolver(64, 0, true);

			recyclerView.SetEmptyView(emptyView);

			var dividerItemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
			recyclerView.AddItemDecoration(dividerItemDecoration);

			// The touch helper is attached to the wrapped MvxRecyclerView rather than the
			// BaseRecyclerView wrapper. It receives ViewModel.Delete along with the trash
			// drawable.
			var ith = new ItemTouchHelper(new BaseSwipeHelper(recyclerView.MvxRecyclerView, ViewModel.Delete, Resource.Drawable.trash));
			ith.AttachToRecyclerView(recyclerView.MvxRecyclerView);

			var fab = FindViewById<FloatingActionButton>(Resource .Id.fab);

			var set = this.CreateBindingSet<NotesActivity, NotesViewModel>();

			set.Bind(recyclerView).For(rv => rv.ItemsSource).To(vm => vm.Notes);
			set.Bind(recyclerView).For(rv => rv.ItemClick).To(vm => vm.NoteSelected);
			set.Bind(fab).For("Click").To(vm => vm.AddNoteSelected);
			set.Bind(emptyTitle).To(vm => vm.EmptyTitle);
			// EmptyIconId is passed through MediaIdToPathValueConverter before it reaches the
			// image's ImagePath.
			set.Bind(emptyImg).For("ImagePath").To(vm => vm.EmptyIconId).WithConversion<MediaIdToPathValueConverter>();

			set.Apply();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			this.AddMenuItem(menu, this, "", "Home", Color.ParseColor(Colors.C13), 1);

			return base.OnCreateOptionsMenu(menu);
		}

		public bool OnMenuItemClick(IMenuItem item)
		{
			// Only the Home item is added, so any menu click navigates home. Returning true
			// consumes the event.
			ViewModel.NavigateHomeSelected.Execute();

			return true;
		}
	}
}
