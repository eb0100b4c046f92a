/*
 * Shows the legend view model's Items in a dialog: the fragment inflates its layout through
 * MvvmCross binding, gives the recycler view an adapter built from a legend cell and the
 * fragment's binding context, sets the row template, then binds the list to Items.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MelvaDex.Core.ViewModels.Scan;
using MelvaDex.Droid.Views.Cells;
using MelvaDex.Droid.Custom.Base;

namespace MelvaDex.Droid.Views.Scan
{
    public class LegendDialogFragment : MvxDialogFragment<LegendViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; the view this method returns is the one inflated on
            // the next line.
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflating with a null parent leaves the layout unattached, so the dialog places it
            // when it is returned.
            var view = this.BindingInflate(Resource.Layout.fragment_scan_llegend, null);
            var recyclerView = view.FindViewById<BaseRecyclerView>(Resource.Id.fragment_legend_recyclerview);
            recyclerView.Adapter = new BaseRecyclerViewAdapter(new LegendCell(), BindingContext);
            recyclerView.ItemTemplateId = Resource.Layout.cell_legend;

            var set = this.CreateBindingSet<LegendDialogFragment, LegendViewModel>();
            set.Bind(recyclerView).For(v => v.ItemsSource).To(vm => vm.Items);
            set.Apply();

            return view;
        }
    }
}
