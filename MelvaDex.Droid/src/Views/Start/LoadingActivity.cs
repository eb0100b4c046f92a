/*
 * Shows an empty layout while LoadingViewModel runs, and starts App Center with analytics and
 * crash reporting when created. NoHistory removes the activity once it navigates on.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MelvaDex.Core.ViewModels.Start;
using MelvaDex.Droid.Views.Base;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace MelvaDex.Droid.Views.Start
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class LoadingActivity : BaseActivity<LoadingViewModel>
    {
        protected override int LayoutId => Resource.Layout.activity_empty;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetupAppCenter();
        }
        
        private void SetupAppCenter()
        {
            // Only the Analytics and Crashes services are started here.
            AppCenter.Start("YOUR_APPCENTER_APP_SECRET", typeof(Analytics), typeof(Crashes));
        }
    }
}
