/*
 * Builds a tool tile from a ToolViewItem. The tile has a title TextView with bound text, text
 * color and background color, and an SVG icon with bound path, tint and background. Every color
 * passes through the "RGBA" converter, and the icon path passes through
 * MediaIdToPathValueConverter.
 */
using System.Reactive.Disposables;
using Android.Graphics;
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
	public class ToolCell : BaseRecyclerViewCell
	{
		public override void OnSetupRecyclerViewCell(View root)
		{
			var mainText = root.FindViewById<TextView>(Resource.Id.viewCellTitle);

			var viewCellImage = root.FindViewById<FFImageLoading.Cross.MvxSvgCachedImageView>(Resource.Id.viewCellImage);
			// Turns off FFImageLoading caching for this image view, so each bound path is loaded
			// from its source rather than from a memory or disk cache.
			viewCellImage.CacheType = CacheType.None;
			viewCellImage.CustomDataResolver = new SvgDataResolver(64, 0, true);

			var set = this.CreateBindingSet<ToolCell, ToolViewItem>();

			set.Bind(mainText).For("BackgroundColor").To(vi => vi.TitleBackground).WithConversion("RGBA");
			set.Bind(mainText).To(vi => vi.Title);
			set.Bind(mainText).For("TextColor").To(vi => vi.TitleColor).WithConversion("RGBA");

			set.Bind(viewCellImage).For(v => v.ImagePath).To(vi => vi.IconId).WithConversion<MediaIdToPathValueConverter>();
			set.Bind(viewCellImage).For("TintColor").To(vi => vi.IconColor).WithConversion("RGBA");
			set.Bind(viewCellImage).For("BackgroundColor").To(vi => vi.IconBackground).WithConversion("RGBA");
			set.Apply();
		}
	}
}
