/*
 * Sets up a language list row by finding the title text view in the cell's root and binding its
 * Text to the item's Title through an MvvmCross binding set.
 */
using Android.Widget;
using Android.Content;
using Android.Views;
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
    public class LanguageCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(Android.Views.View root)
        {
            // The title is the only bound view; a language cell shows just its name.
            var titleTv = root.FindViewById<TextView>(Resource.Id.title);

            var set = this.CreateBindingSet<LanguageCell, LanguageViewItem>();
            set.Bind(titleTv).For(v => v.Text)
              .To((LanguageViewItem vi) => vi.Title);
            // Apply activates the binding, so the title stays empty until it runs.
            set.Apply();
        }
    }
}
