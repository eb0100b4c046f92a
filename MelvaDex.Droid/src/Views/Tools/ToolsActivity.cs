/*
 * Shows the tools list in a portrait-only screen built on a generic recycler-view activity. The
 * overrides name the row layout, the view-model property bound as list items and the command run
 * on item click. The setup hook supplies the vertical layout, the adapter and the padding.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.RecyclerView.Widget;
using MelvaDex.Core.ViewModels.Tools;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;
using Xamarin.Essentials;

namespace MelvaDex.Droid.Views.Tools
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ToolsActivity : BaseRecyclerViewActivity<ToolsViewModel>
    {
        public override int TemplateId => Resource.Layout.row_tool;

        public override string BindableItems => "Items";
        public override string ItemClick => "ItemSelectedCommand";

        protected override void OnSetupRecyclerView(BaseRecyclerView recyclerView)
        {
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            recyclerView.Adapter = new BaseRecyclerViewAdapter(new ToolCell(), BindingContext);
            // Without clipping to padding, rows can scroll through the 24-pixel inset instead of
            // being cut off at its edge.
            recyclerView.SetClipToPadding(false);
            var padding = 24;
            recyclerView.SetPadding(padding, padding, padding,padding);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Platform.Init(this, bundle);
        }
    }
}
