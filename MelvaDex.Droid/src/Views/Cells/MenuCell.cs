/*
 * Sets up a menu row for a MenuViewItem. Its Title goes to a text view, and its IconId is
 * converted to an Android drawable resource id for an image view.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Custom.Base;

namespace MelvaDex.Droid.Views.Cells
{
    public class MenuCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(View root)
        {
            var title = root.FindViewById<Android.Widget.TextView>(Resource.Id.title);
            var icon = root.FindViewById<ImageView>(Resource.Id.icon);

            var set = this.CreateBindingSet<MenuCell, MenuViewItem>();

            set.Bind(title).To(vi => vi.Title);
            // Targets the ImageView through the DrawableId binding, which is named by a string
            // rather than a property lambda.
            set.Bind(icon).For("DrawableId").To(vi => vi.IconId).WithConversion<MediaIdToDrawableIdValueConverter>();

            set.Apply();
        }
    }
}
