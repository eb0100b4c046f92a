/*
 * Sets up a legend row from a LegendViewItem: an SVG image, tinted with the item's color, beside a
 * text label. The image path comes from the item's MediaId through MediaIdToPathValueConverter,
 * and all three bindings take effect together when Apply runs.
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
	public class LegendCell : BaseRecyclerViewCell
	{
		public override void OnSetupRecyclerViewCell(View root)
		{
			var viewCellImage = root.FindViewById<FFImageLoading.Cross.MvxSvgCachedImageView>(Resource.Id.viewCellImage);
			var viewCellText = root.FindViewById<TextView>(Resource.Id.viewCellText);

			// Renders the SVG at a width of 64 in dip units, with height 0 so the height follows
			// the image's proportions.
			viewCellImage.CustomDataResolver = new SvgDataResolver(64, 0, true);

			var set = this.CreateBindingSet<LegendCell, LegendViewItem>();

			set.Bind(viewCellImage).For(v => v.ImagePath).To(vi => vi.MediaId).WithConversion<MediaIdToPathValueConverter>();
			set.Bind(viewCellImage).For("TintColor").To(vi => vi.Color).WithConversion("RGBA");
			set.Bind(viewCellText).To(vi => vi.Text);
			set.Apply();
		}
	}
}
