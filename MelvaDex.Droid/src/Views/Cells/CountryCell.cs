/*
 * Wires a list row for a CountryViewItem: the row's title text view is found in the given root and
 * bound to the item's Title.
 */
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;

using MelvaDex.Core.Converters;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Droid.Views.Cells
{
    using View = Android.Views.View;
    public class CountryCell : Custom.Base.BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(View root)
        {
            var title = root.FindViewById<Android.Widget.TextView>(Resource.Id.title);

            var set = this.CreateBindingSet<CountryCell, CountryViewItem>();

            set.Bind(title).To(item => item.Title);

            // None of the bindings in the set take effect until Apply runs.
            set.Apply();
        }
    }
}
