/*
 * Adds a floating favorite button to a web activity. Its click runs the view model's favorite
 * command, and its icon tint follows the Favorite flag through a bool-to-color converter.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Google.Android.Material.FloatingActionButton;
using MvvmCross.Binding.BindingContext;
using MelvaDex.Core.ViewModels;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Views.Base;

namespace MelvaDex.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public abstract class DorrerioWebActivity<VM> : DorrerioBaseWebActivity<VM> where VM : DorrerioWebViewModel
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Looked up after base.OnCreate, so the layout holding favoriteView has to be in place
            // by then.
            var btn = FindViewById<FloatingActionButton>(Resource.Id.favoriteView);

            var set = this.CreateBindingSet<DorrerioWebActivity<VM>, VM>();
            set.Bind(btn).For("Click").To(vm => vm.FavoriteButtonCommand);
            set.Bind(btn).For("IconTint").To(vm => vm.Favorite).WithConversion<BoolToIconColorValueConverter>();
            set.Apply();
        }
    }
}
