/*
 * Binds four text views of a note row to the matching properties of a NoteViewItem: title,
 * content, time stamp and delete title.
 */
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.ViewItems;
using MelvaDex.Droid.Custom.Base;

namespace MelvaDex.Droid.Views.Cells
{
    public class NoteCell : BaseRecyclerViewCell
    {
        public override void OnSetupRecyclerViewCell(View root)
        {
            var title = root.FindViewById<TextView>(Resource.Id.title);
            var content = root.FindViewById<TextView>(Resource.Id.content);
            // Every view is looked up by resource id inside root, so the row's layout must contain
            // all four ids.
            var timeStamp = root.FindViewById<TextView>(Resource.Id.timestamp);
            var deleteTitle = root.FindViewById<TextView>(Resource.Id.deleteTitle);

            var set = this.CreateBindingSet<NoteCell, NoteViewItem>();

            set.Bind(title).To(item => item.Title);
            set.Bind(content).To(item => item.Content);
            set.Bind(timeStamp).To(item => item.TimeStamp);
            // The delete title is bound like any other text, so its wording comes from the item.
            set.Bind(deleteTitle).To(item => item.DeleteTitle);

            set.Apply();
        }
    }
}
