/*
 * Lists legal entries in a vertical recycler view whose rows use the legal item layout and are
 * bound to the view model's Items, with a row tap running ItemSelectedCommand. The base recycler
 * fragment reads the three overridden names, and OnSetupRecyclerView adds the layout manager, row
 * dividers and the cell adapter.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Menu;
using MelvaDex.Droid.Custom;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;

namespace MelvaDex.Droid.Views.Menu
{
    /// <summary>
    /// Shown in the page container of the main view and not added to the back stack, so
    /// back does not return to it.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, AddToBackStack = false)]
    public class LegalFragment : BaseRecyclerViewFragment<LegalViewModel>
    {
        /// <summary>
        /// Layout inflated for each row of the list.
        /// </summary>
        public override int TemplateId => Resource.Layout.legal_item;

        /// <summary>
        /// Name of the view model property that supplies the rows, resolved by binding at runtime,
        /// so renaming that property needs this string changed too.
        /// </summary>
        public override string BindableItems => "Items";

        /// <summary>
        /// Name of the view model command run when a row is tapped.
        /// </summary>
        public override string ItemClick => "ItemSelectedCommand";

        protected override void OnSetupRecyclerView(BaseRecyclerView recyclerView)
        {
            RecyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(Activity));
            // Draws a divider between rows in the vertical direction.
            var decoration = new AndroidX.RecyclerView.Widget.DividerItemDecoration(Activity, AndroidX.RecyclerView.Widget.DividerItemDecoration.Vertical);
            RecyclerView.AddItemDecoration(decoration);
            // The adapter builds rows from a LegalCell and shares this fragment's binding context,
            // so each row binds against the fragment's view model data.
            recyclerView.Adapter = new BaseRecyclerViewAdapter(new LegalCell(), BindingContext);
        }
    }
}
