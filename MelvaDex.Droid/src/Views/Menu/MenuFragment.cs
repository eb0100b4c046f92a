/*
 * Builds the navigation-drawer menu inside the main screen and ties it to MenuViewModel.
 * OnCreateView inflates the layout through the base class and takes the DrawerLayout from the host
 * activity. It then gives the recycler a MenuCell adapter and binds the version and build labels,
 * the item list, item clicks and NavigationFinished to the view model. When the view model sets
 * NavigationFinished, the drawer closes.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Menu;
using MelvaDex.Droid.Custom.Base;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Views.Cells;
using MelvaDex.Droid.Views.Main;

namespace MelvaDex.Droid.Views.Menu
{
    /// <summary>
    /// The fragment is placed in the drawer container of MainViewModel's view and is not added to
    /// the back stack, so Back does not bring it back.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel),
        Resource.Id.navigation_drawer_container,
        addToBackStack: false)]
    public class MenuFragment : BaseFragment<MenuViewModel>
    {
        private bool navigationFinished;
        /// <summary>
        /// Stays null until OnCreateView runs, and the NavigationFinished setter uses it.
        /// </summary>
        private DrawerLayout Drawer;

        public bool NavigationFinished
        {
            get => navigationFinished;
            // Every assignment closes all drawers, whether the value is true or false, so the view
            // model can close the menu just by setting the property.
            set
            {
                navigationFinished = value; 
                Drawer.CloseDrawers();
            }
        }

        protected override int LayoutId => Resource.Layout.fragment_menu;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The cast needs the host to be MainActivity, or it throws InvalidCastException. This
            // line must run before set.Apply, because a value pushed through the binding calls the
            // setter, which uses Drawer.
            Drawer = ((MainActivity) Activity).DrawerLayout;

            var menuRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.menu_recycler);
            
            // Gives each menu row a MenuCell with the fragment's BindingContext.
            menuRecyclerView.Adapter = new BaseRecyclerViewAdapter(new MenuCell(), BindingContext);
            menuRecyclerView.ItemTemplateId = Resource.Layout.adapter_menu;

            var tvVersionNumber = view.FindViewById<TextView>(Resource.Id.tv_VersionNumber);
            var tvBuildNumber = view.FindViewById<TextView>(Resource.Id.tv_BuildNumber);
            
            //Binding
            var set = this.CreateBindingSet<MenuFragment, MenuViewModel>();
            
            set.Bind(tvVersionNumber)
                .To(vm => vm.VersionNumber);
            set.Bind(tvBuildNumber)
                .To(vm => vm.BuildNumber);
            //Recycler Binding
            set.Bind(menuRecyclerView)
                .For(l => l.ItemsSource)
                .To(vm => vm.MenuItems);
            set.Bind(menuRecyclerView)
                .For(l => l.ItemClick)
                .To(vm => vm.ItemSelectedCommand);
            // This binding lets the view model close the drawer once navigation ends.
            set.Bind(this)
                .For(v => v.NavigationFinished)
                .To(vm => vm.NavigationFinished);
            set.Apply();
            
            return view;
        }
    }
}
