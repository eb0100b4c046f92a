/*
 * Binds a row's title text view to a LegalViewItem's Title. The bindings in the set take effect
 * only when Apply is called at the end.
 */
using Android.Views;

using MvvmCross.Binding.BindingContext;

using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom.Base;

namespace MelvaDex.Droid.Views.Cells
{
    public class LegalCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(View root)
        {
            var title = root.FindViewById<Android.Widget.TextView>(Resource.Id.title);

            var set = this.CreateBindingSet<LegalCell, LegalViewItem>();

            set.Bind(title).To(item => item.Title);

            set.Apply();
        }
    }
}
