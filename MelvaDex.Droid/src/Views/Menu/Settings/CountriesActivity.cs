/*
 * Portrait-only list of countries for CountriesViewModel. The base activity receives the row
 * layout and the item and click member names as strings. OnSetupRecyclerView adds vertical
 * dividers and a CountryCell adapter that shares the activity's BindingContext.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.RecyclerView.Widget;
using MelvaDex.Core.ViewModels.Menu.Settings;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;

namespace MelvaDex.Droid.Views.Menu.Settings
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CountriesActivity : BaseRecyclerViewActivity<CountriesViewModel>
    {
        public override int TemplateId => Resource.Layout.adapter_settings;
        /// <summary>
        /// These strings have to match the view model's member names exactly.
        /// </summary>
        public override string BindableItems => "Countries";
        public override string ItemClick => "ItemSelectedCommand";
        
        protected override void OnSetupRecyclerView(BaseRecyclerView recyclerView)
        {
            var itemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
            recyclerView.AddItemDecoration(itemDecoration);

            // Each row is a CountryCell bound through the activity's BindingContext.
            recyclerView.Adapter = new BaseRecyclerViewAdapter(new CountryCell(), BindingContext);
        }
    }
}
