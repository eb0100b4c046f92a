/*
 * Launcher activity that shows the splash layout in portrait while MvvmCross starts up, and leaves
 * no history entry once the app moves on.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Views;

namespace MelvaDex.Droid.Views.Start
{
    [Activity(Label = "Dorrerio", MainLauncher = true, Icon = "@drawable/ic_dorrerio_launcher", RoundIcon = "@drawable/ic_dorrerio_launcher_round", Theme = "@style/DorrerioTheme.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        /// <summary>
        /// The base class shows the layout given here.
        /// </summary>
        public SplashScreen()
            : base(Resource.Layout.screen_splash)
        {
        }
    }
}
