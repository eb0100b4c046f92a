using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using MelvaDex.Core.ViewModels;
using MelvaDex.Droid.Views.Base;

namespace MelvaDex.Droid.Views.Main {
    /// <summary>
    /// The shell of MainViewModel: the menu in a drawer, and beside it the page MainViewModel
    /// shows. The toolbar's up button opens the drawer; Back closes an open drawer before it leaves.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : BaseToolbarActivity<MainViewModel> {
        protected override int LayoutId => Resource.Layout.activity_main;

        /// <summary>
        /// Set in OnCreate, before MainViewModel shows the menu, whose fragment closes it.
        /// </summary>
        public DrawerLayout DrawerLayout { get; private set; }

        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
        }

        public override bool OnSupportNavigateUp() {
            DrawerLayout.OpenDrawer(GravityCompat.Start);
            return true;
        }

        public override void OnBackPressed() {
            if (DrawerLayout.IsDrawerOpen(GravityCompat.Start)) {
                DrawerLayout.CloseDrawers();
            } else {
                base.OnBackPressed();
            }
        }
    }
}
