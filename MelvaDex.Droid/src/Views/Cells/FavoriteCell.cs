/*
 * Binds a favorite row's delete label, title and subtitle text views to the DeleteTitle, Title and
 * Subtitle of the FavoriteViewItem that is the cell's data context.
 */
using Android.Widget;
using Android.Content;
using Android.Views;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MelvaDex.Core.Converters;

namespace MelvaDex.Droid.Views.Cells
{
    public class FavoriteCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(Android.Views.View root)
        {
            // The delete label is looked up as a DorrerioTextView, so the layout's deleteTv view
            // must be of that type for the lookup to match.
            var deleteTv = root.FindViewById<DorrerioTextView>(Resource.Id.deleteTv);
            var titleTv = root.FindViewById<TextView>(Resource.Id.titleTv);
            var subtitleTv = root.FindViewById<TextView>(Resource.Id.subtitle);

            // The three bindings are collected in the set and take effect together only when Apply
            // runs at the end.
            var set = this.CreateBindingSet<FavoriteCell, FavoriteViewItem>();
            set.Bind(deleteTv).For(v => v.Text)
              .To((FavoriteViewItem vi) => vi.DeleteTitle);
            set.Bind(titleTv).For(v => v.Text)
              .To((FavoriteViewItem vi) => vi.Title);
            set.Bind(subtitleTv).For(v => v.Text)
              .To((FavoriteViewItem vi) => vi.Subtitle);

            set.Apply();
        }
    }
}
