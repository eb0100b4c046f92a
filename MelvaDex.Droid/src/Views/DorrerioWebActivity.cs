/*
 * Concrete web activity for DorrerioWebViewModel, supplying the layout resource through LayoutId.
 */
using Android.App;
using Android.Content.PM;
using MelvaDex.Core.ViewModels;

namespace MelvaDex.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class DorrerioWebActivity : DorrerioWebActivity<DorrerioWebViewModel>
    {
        protected override int LayoutId => Resource.Layout.view_viegawebview;
    }
}
