/*
 * Shows the welcome text and a start button, both bound to WelcomeViewModel after the base creates
 * the activity. The button's label comes from ContinueText, and tapping it runs StartTourCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using MelvaDex.Core.ViewModels.Start;
using MelvaDex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace MelvaDex.Droid.Views.Start
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class WelcomeActivity : BaseActivity<WelcomeViewModel>
    {
        protected override int LayoutId => Resource.Layout.activity_welcome;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The lookups search the content set up by the base call, so they follow it.
            var welcomeText = FindViewById<TextView>(Resource.Id.welcomeText);
            var startTourButton = FindViewById<Button>(Resource.Id.startTourButton);

            var set = this.CreateBindingSet<WelcomeActivity, WelcomeViewModel>();
            set.Bind(welcomeText).To(vm => vm.WelcomeText);
            set.Bind(startTourButton).For(btn => btn.Text).To(vm => vm.ContinueText);
            set.Bind(startTourButton).For("Click").To(vm => vm.StartTourCommand);
            // The bindings only start updating the views after Apply.
            set.Apply();
        }
    }
}
