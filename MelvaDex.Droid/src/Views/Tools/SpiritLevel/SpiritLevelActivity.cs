/*
 * Shows a spirit level that turns an image and prints its angle in degrees, using tilt values held
 * by the view model. The lock and calibration buttons are bound to view model state and commands.
 * The view model signals through a bound interaction, and each signal redraws the image and angle
 * for the current display rotation. The toolbar menu adds a single Home item that navigates
 * through the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using System;
using System.Reactive.Linq;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Extensions;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewModels.Tools.SpiritLevel;
using Xamarin.Essentials;

namespace MelvaDex.Droid.Views.Tools.SpiritLevel
{

    /// <summary>
    /// FullSensor lets the screen take any of the four rotations, which is why SetRotation checks
    /// the rotation. NoHistory keeps the activity out of the back stack.
    /// </summary>
    [Activity(NoHistory = true, ScreenOrientation = ScreenOrientation.FullSensor)]
    public class SpiritLevelActivity : BaseToolbarActivity<SpiritLevelViewModel>, IMenuItemOnMenuItemClickListener
    {
        private ImageView spiritLevel;
        private TextView degreeTv;
        private DisplayRotation orientation;
        /// <summary>
        /// Holds the Rx subscription to the interaction so it can be dropped in OnDestroy.
        /// </summary>
        private IDisposable interactionSubscription;

        protected override int LayoutId => Resource.Layout.layout_activity_spirit_level;

        public IMvxInteraction Interaction { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            degreeTv = FindViewById<TextView>(Resource.Id.tv_degree);
            var lockButton = FindViewById<ImageView>(Resource.Id.iv_lock);
            var calibrationButton = FindViewById<ImageView>(Resource.Id.iv_calibration);
            spiritLevel = FindViewById<ImageView>(Resource.Id.iv_spirit_level);

            var bindingSet = this.CreateBindingSet<SpiritLevelActivity, SpiritLevelViewModel>();

            bindingSet.Bind(lockButton)
              .For("DrawableName")
              .To(vm => vm.IsLocked)
              .WithConversion<BoolToLockImageValueConverter>();
            bindingSet.Bind(lockButton)
              .For("Click")
              .To(vm => vm.LockSelected);

            bindingSet.Bind(calibrationButton)
              .For(v => v.ImageTintList)
              .To(vm => vm.IsCalibrated)
              .WithConversion<BoolToImageTintListValueConverter>();
            bindingSet.Bind(calibrationButton)
              .For("Click")
              .To(vm => vm.CalibrationSelected);

            bindingSet.Bind(this)
              .For(a => a.Interaction)
              .To(vm => vm.Interaction);

            bindingSet.Apply();

            // This must follow bindingSet.Apply(), because subscribing attaches the handler to
            // Interaction at once and the binding is what fills Interaction in. Each Requested
            // event triggers a redraw.
            interactionSubscription = Observable.FromEventPattern(
                h => Interaction.Requested += h,
                h => Interaction.Requested -= h)
                .Subscribe(api => SetRotation());
        }

        /// <summary>
        /// The view model outlives a recreated activity, so the handler leaves with this one.
        /// </summary>
        protected override void OnDestroy()
        {
            // The null check covers an OnCreate that ended before the subscription was made.
            interactionSubscription?.Dispose();
            base.OnDestroy();
        }

        private void SetRotation()
        {
            orientation = DeviceDisplay.MainDisplayInfo.Rotation;

            // Integer division centres the pivot. For example, a width of 301 gives a pivot of
            // 150.
            spiritLevel.PivotX = spiritLevel.Width / 2;
            spiritLevel.PivotY = spiritLevel.Height / 2;

            // Each rotation picks the tilt axis and sign that read as level from the user's side.
            // Rotation0 and any other value fall to the default, which uses DegreeX unchanged.
            switch (orientation)
            {
                case DisplayRotation.Rotation270:
                    spiritLevel.Rotation = ViewModel.DegreeY;
                    // The format rounds to one decimal place. For example, 3.456 prints as "3.5°"
                    // and -12.04 as "-12.0°".
                    degreeTv.Text = string.Format("{0:##0.0}°", ViewModel.DegreeY);
                    break;
                case DisplayRotation.Rotation180:
                    spiritLevel.Rotation = -ViewModel.DegreeX;
                    degreeTv.Text = string.Format("{0:##0.0}°", -ViewModel.DegreeX);
                    break;
                case DisplayRotation.Rotation90:
                    spiritLevel.Rotation = -ViewModel.DegreeY;
                    degreeTv.Text = string.Format("{0:##0.0}°", -ViewModel.DegreeY);
                    break;
                default:
                    spiritLevel.Rotation = ViewModel.DegreeX;
                    degreeTv.Text = string.Format("{0:##0.0}°", ViewModel.DegreeX);
                    break;
            }
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // This activity handles clicks on the added item itself through OnMenuItemClick.
            this.AddMenuItem(menu, this, "", "Home", Color.ParseColor(Colors.C13), 1);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// This runs for any menu item that has this listener and always goes home. Returning true
        /// marks the click as handled.
        /// </summary>
        public bool OnMenuItemClick(IMenuItem item)
        {
            ViewModel.NavigateHomeSelected.Execute();
            return true;
        }
    }
}
