/*
 * Searchable instructions list. The view model's Items fill a recycler view, and the search box is
 * two-way bound to SearchText. Tapping an item opens its Url in another app through an ACTION_VIEW
 * intent. An inflated header that shows the view model's empty title and icon serves as the list's
 * empty view. The search icon turns color C13 while the box holds non-blank text and C6 otherwise.
 * The clear icon's visibility follows the text length.
 */
using System;
using System.Windows.Input;
using Android.App;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Instructions;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;
using Google.Android.Material.AppBar;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using FFImageLoading;
using FFImageLoading.Cross;
using FFImageLoading.Svg.Platform;
using MelvaDex.Core.Converters;
using Android.Content;
using Android.Net;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Android.Text;

namespace MelvaDex.Droid.Views.Instructions
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class InstructionsActivity : BaseToolbarActivity<InstructionsViewModel>
	{
		protected override int LayoutId => Resource.Layout.Instruction_Activity;

		/// <summary>
		/// Each read creates a new command, and OnCreate reads it once.
		/// </summary>
		public ICommand ItemSelectedCommand => new MvxCommand<InstructionViewItem>(OpenPdf);

		EditText searchEt;
		ImageView searchIconIv;

		private void OpenPdf(InstructionViewItem item)
		{
			// A null item is ignored. The Url is handed to the system, which picks the app that
			// opens it.
			if (item != null) { 
				var uri = Android.Net.Uri.Parse(item.Url);
				var intent = new Intent(Intent.ActionView, uri);
				StartActivity(intent);
			} 
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var headerView = LayoutInflater.Inflate(Resource.Layout.Instruction_Header_View, null);
			var desc = headerView.FindViewById<TextView>(Resource.Id.tvInstructionDesc);
			var icon = headerView.FindViewById<MvxSvgCachedImageView>(Resource.Id.imgIcon);
			// Caching is turned off for the empty-state icon.
			icon.CacheType = FFImageLoading.Cache.CacheType.None;
			icon.CustomDataResolver = new SvgDataResolver(64, 0, true);

			var rvInstruction = FindViewById<BaseRecyclerView>(Resource.Id.rvInstructions);
			// The adapter is set from InstructionCell and this activity's binding context before
			// the template, empty view and items.
			rvInstruction.Adapter = new BaseRecyclerViewAdapter(new InstructionCell(), BindingContext);
			rvInstruction.ItemTemplateId = Resource.Layout.Instruction_Cell;
			rvInstruction.SetEmptyView(headerView);
			var itemDecor = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
			rvInstruction.AddItemDecoration(itemDecor);

			var appBarLayout = FindViewById<AppBarLayout>(Resource.Id.appBarLayout1);
			searchEt = appBarLayout.FindViewById<EditText>(Resource.Id.etSearch);
			searchIconIv = appBarLayout.FindViewById<ImageView>(Resource.Id.ivSearchIcon);
			var clearIconIv = appBarLayout.FindViewById<ImageView>(Resource.Id.imgClearText);

			// This only updates the icon color; the text reaches the view model through the
			// binding below.
			searchEt.AfterTextChanged += ChangeSearchIconColor;

			rvInstruction.ItemClick = ItemSelectedCommand;

			var set = this.CreateBindingSet<InstructionsActivity, InstructionsViewModel>();

			set.Bind(searchEt).To(vm => vm.SearchText);
			set.Bind(searchEt).For(s => s.Hint).To(vm => vm.SearchHint);
			// The converter maps the text length to a visibility, so the clear icon follows
			// SearchText.
			set.Bind(clearIconIv).For(s => s.Visibility).To(vm => vm.SearchText.Length).WithConversion<IntToViewStateValueConverter>();
			set.Bind(clearIconIv).For("Click").To(vm => vm.ClearCommand);
			set.Bind(rvInstruction).For(rv => rv.ItemsSource).To(vm => vm.Items);
			set.Bind(desc).To(vm => vm.EmptyTitle);
			set.Bind(icon).For(im => im.ImagePath).To(vm => vm.EmptyIconId).WithConversion<MediaIdToPathValueConverter>();

			set.Apply();

			// This is set after Apply, so the text box, clear icon and list all start from an
			// empty search.
			ViewModel.SearchText = "";
		}

		private void ChangeSearchIconColor(object sender, AfterTextChangedEventArgs e)
		{
			// Trim means whitespace-only text such as "  " keeps the C6 color.
			if (searchEt.Text.Trim().Length > 0)
			{
				searchIconIv.SetColorFilter(Color.ParseColor(Colors.C13), PorterDuff.Mode.SrcAtop);
			}
			else
			{
				searchIconIv.SetColorFilter(Color.ParseColor(Colors.C6), PorterDuff.Mode.SrcAtop);
			}
		}
	}
}
