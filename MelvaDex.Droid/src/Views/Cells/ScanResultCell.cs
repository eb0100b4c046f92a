/*
 * Sets up a scan-result row for a ScanResultViewItem with an image, title, subtitle, a probability
 * value and a horizontal nested list of icons. The nested RecyclerView gets its layout manager,
 * adapter and item template before the binding set is applied. As a result, when Icons arrives
 * through ItemsSource, the list already knows how to lay out and render each ScanResultIconCell.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Cross;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Base;

namespace MelvaDex.Droid.Views.Cells
{
    public class ScanResultCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(View root)
        {
            var icon = root.FindViewById<MvxCachedImageView>(Resource.Id.icon);
            var title = root.FindViewById<DorrerioTextView>(Resource.Id.title);
            var subtitle = root.FindViewById<DorrerioTextView>(Resource.Id.subtitle);
            var value = root.FindViewById<DorrerioTextView>(Resource.Id.value);
            var recyclerView = root.FindViewById<BaseRecyclerView>(Resource.Id.icons);

            var manager = new LinearLayoutManager(root.Context, LinearLayoutManager.Horizontal, false);
            recyclerView.SetLayoutManager(manager);

            // The nested adapter is given this cell's BindingContext.
            var adapter = new BaseRecyclerViewAdapter(new ScanResultIconCell(), BindingContext);
            recyclerView.Adapter = adapter;
            recyclerView.ItemTemplateId = Resource.Layout.item_scan_icon;

            var set = this.CreateBindingSet<ScanResultCell, ScanResultViewItem>();

            // ImageUri is bound as it is, with no converter.
            set.Bind(icon).For(v => v.ImagePath).To(vi => vi.ImageUri);
            set.Bind(title).To(vi => vi.Title);
            set.Bind(subtitle).To(vi => vi.Subtitle);
            set.Bind(value).To(vi => vi.Probability).WithConversion<DoubleToProbabilityStringValueConverter>();
            // The same Probability value drives both the text and its colour, through two separate
            // converters.
            set.Bind(value).For("TextColor").To(vi => vi.Probability).WithConversion<DoubleToColorValueConverter>();
            set.Bind(recyclerView).For(rv => rv.ItemsSource).To(vi => vi.Icons);

            set.Apply();
        }
    }
}
