/*
 * Shows a single tinted SVG icon for a ScanResultIconViewItem, with no text. The item's IconId
 * passes through MediaIdToPathValueConverter to become the image path, and its Color becomes the
 * tint through the "RGBA" converter.
 */
using System.Reactive.Disposables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading.Work;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Cache;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.DroidX.RecyclerView;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views;

namespace MelvaDex.Droid.Views.Cells
{
	public class ScanResultIconCell : BaseRecyclerViewCell
	{
		public override void OnSetupRecyclerViewCell(View root)
		{
			var viewCellImage = root.FindViewById<FFImageLoading.Cross.MvxSvgCachedImageView>(Resource.Id.viewCellImage);

			// This uses the same SVG sizing as the legend cell: a width of 64 in dip units, with
			// the height following the image's proportions.
			viewCellImage.CustomDataResolver = new SvgDataResolver(64, 0, true);

			var set = this.CreateBindingSet<ScanResultIconCell, ScanResultIconViewItem>();

			set.Bind(viewCellImage).For(v => v.ImagePath).To(vi => vi.IconId).WithConversion<MediaIdToPathValueConverter>();
			set.Bind(viewCellImage).For("TintColor").To(vi => vi.Color).WithConversion("RGBA");
			set.Apply();
		}
	}
}
