/*
 * Sets up a home-list row that shows a HomeViewItem's title and two SVG images, an icon and a
 * badge. Both image views have FFImageLoading caching turned off and get their own SVG resolver
 * before any binding. Their ImagePath values come from media ids passed through
 * MediaIdToPathValueConverter.
 */
using Android.Views;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom.Base;
using FFImageLoading.Cache;
using FFImageLoading.Svg.Platform;

namespace MelvaDex.Droid.Views.Cells
{
    public class HomeCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(View root)
        {
            var title = root.FindViewById<Android.Widget.TextView>(Resource.Id.title);

            var icon = root.FindViewById<MvxSvgCachedImageView>(Resource.Id.icon);
            icon.CacheType = CacheType.None;
            // The icon and badge resolvers differ only in their first size argument: 64 here and
            // 96 for the badge.
            icon.CustomDataResolver = new SvgDataResolver(64, 0);

            var badge = root.FindViewById<MvxSvgCachedImageView>(Resource.Id.badge);
            badge.CacheType = CacheType.None;
            badge.CustomDataResolver = new SvgDataResolver(96, 0);

            var set = this.CreateBindingSet<HomeCell, HomeViewItem>();

            set.Bind(title).To(vi => vi.Title);
            set.Bind(icon).For(v => v.ImagePath).To(vi => vi.IconId).WithConversion<MediaIdToPathValueConverter>();
            set.Bind(badge).For(v => v.ImagePath).To(vi => vi.BadgeId).WithConversion<MediaIdToPathValueConverter>();

            set.Apply();
        }
    }
}
