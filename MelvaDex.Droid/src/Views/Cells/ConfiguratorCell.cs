/*
 * Sets up a configurator list row: from the cell's root view it finds the title text and the
 * SVG-capable cached image view, then binds the item's Title to the text and the item's IconId,
 * run through a converter, to the image path.
 */
using Android.Widget;
using Android.Content;
using Android.Views;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using FFImageLoading.Cross;
using FFImageLoading.Work;
using FFImageLoading.Svg.Platform;

namespace MelvaDex.Droid.Views.Cells
{
    public class ConfiguratorCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(Android.Views.View root)
        {
            var titleTv = root.FindViewById<DorrerioTextView>(Resource.Id.title);
            var iconImageView = root.FindViewById<MvxSvgCachedImageView>(Resource.Id.iconImageView);
            
            // Lets the cached image view render SVG icons through FFImageLoading, with 64 as the
            // first size argument.
            iconImageView.CustomDataResolver = new SvgDataResolver(64, 0, true);
            
            var set = this.CreateBindingSet<ConfiguratorCell, ConfiguratorViewItem>();
            set.Bind(titleTv).For(v => v.Text)
              .To((ConfiguratorViewItem vi) => vi.Title);
            // The item holds a media id, not a path; the converter maps it to the path the image
            // view loads.
            set.Bind(iconImageView).For(nameof(iconImageView.ImagePath))
              .To((ConfiguratorViewItem vi) => vi.IconId).WithConversion<MediaIdToPathValueConverter>();
            set.Apply();
        }
    }
}
