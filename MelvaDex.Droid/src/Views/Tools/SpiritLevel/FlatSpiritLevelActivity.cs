/*
 * Moves a bubble image across a layout according to the view model's DegreeX and DegreeY tilt, and
 * shows both angles in two labels. First the screen orientation is fixed from
 * ViewModel.Orientation. Then the lock and calibrate buttons are bound to the view model's
 * commands, and so is the Interaction property. Each Interaction.Requested event recomputes the
 * pixels-per-degree factor and then places the bubble on the UI thread. The rotation decides which
 * tilt drives which axis.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using AndroidX.CoordinatorLayout.Widget;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.FloatingActionButton;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewModels.Tools.SpiritLevel;
using MelvaDex.Droid.Views.Base;
using MelvaDex.Droid.Converter;
using MelvaDex.Droid.Extensions;
using Google.Android.Material.Button;
using System.Reactive;

namespace MelvaDex.Droid.Views.Tools.SpiritLevel
{
    /// <summary>
    /// NoHistory removes the activity from the back stack once the user leaves it.
    /// </summary>
    [Activity(NoHistory = true)]
    public class FlatSpiritLevelActivity : BaseToolbarActivity<FlatSpiritLevelViewModel>, IMenuItemOnMenuItemClickListener
    {
        private ImageView spiritLevel;
        private CoordinatorLayout spiritLevelLayout;
        private TextView degreeXTv, degreeYTv;

        protected override int LayoutId => Resource.Layout.activity_flat_spirit_level;

        /* Variables */
        private float factor;
        /// <summary>
        /// Assigned by the binding in OnCreate; its Requested event is the only trigger that
        /// repositions the bubble.
        /// </summary>
        public IMvxInteraction Interaction { get; set; }

        #region Life cycle

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            //Initializing Orientation
            InitOrientation();

            /*Views*/
            degreeXTv = FindViewById<TextView>(Resource.Id.degreeXTv);
            degreeYTv = FindViewById<TextView>(Resource.Id.degreeYTv);
            var lockBtn = FindViewById<ImageView>(Resource.Id.lockBtn);
            var calibrateBtn = FindViewById<ImageView>(Resource.Id.calibrateBtn);
            spiritLevel = FindViewById<ImageView>(Resource.Id.spiritLevel);
            spiritLevelLayout = FindViewById<CoordinatorLayout>(Resource.Id.spiritLevelLayout);


            var set = this.CreateBindingSet<FlatSpiritLevelActivity, FlatSpiritLevelViewModel>();

            //Btns
            set.Bind(lockBtn).For("DrawableName").To(vm => vm.IsLocked).WithConversion<BoolToLockImageValueConverter>();
            set.Bind(lockBtn).For("Click").To(vm => vm.LockSelected);
            //calibrateBtn
            set.Bind(calibrateBtn).For(iv => iv.ImageTintList).To(vm => vm.IsCalibrated).WithConversion<BoolToImageTintListValueConverter>();
            set.Bind(calibrateBtn).For("Click").To(vm => vm.CalibrationSelected);

            set.Bind(this).For(a => a.Interaction).To(vm => vm.Interaction);

            set.Apply();

            // Must come after set.Apply, because subscribing reads Interaction to attach the
            // handler, and Interaction is null until the binding sets it.
            Observable.FromEventPattern(
                    h => Interaction.Requested += h,
                    h => Interaction.Requested -= h)
                .Subscribe(n =>
                {
                    SetSpiritLevelPosition();
                });
        }

        #endregion

        private void InitOrientation()
        {
            // Rotation0 and any unlisted value lock to portrait, Rotation90 to landscape and
            // Rotation270 to reverse landscape.
            switch (ViewModel.Orientation)
            {
                default:
                case Xamarin.Essentials.DisplayRotation.Rotation0:
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                    break;

                case Xamarin.Essentials.DisplayRotation.Rotation90:
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                    break;

                case Xamarin.Essentials.DisplayRotation.Rotation270:
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                    break;
            }
        }

        private void SetSpiritLevelPosition()
        {
            // Pixels per degree, so that a tilt of DegreeLimit moves the bubble by the half-height
            // gap. The half-heights use integer division. Example: layout 1000, bubble 200, limit
            // 20 gives (500 - 100) / 20 = 20 px per degree.
            factor = (spiritLevelLayout.Height / 2 - spiritLevel.Height / 2) / (float)ViewModel.DegreeLimit;

            RunOnUiThread(() =>
            {
                // Mirrors the switch in InitOrientation. Rotation0 passes (DegreeY, -DegreeX),
                // Rotation90 passes (DegreeX, DegreeY) and Rotation270 passes both values negated.
                switch (ViewModel.Orientation)
                {
                    default:
                    case Xamarin.Essentials.DisplayRotation.Rotation0:
                        SetSpiritLevel(ViewModel.DegreeY, -ViewModel.DegreeX);
                        break;

                    case Xamarin.Essentials.DisplayRotation.Rotation90:
                        SetSpiritLevel(ViewModel.DegreeX, ViewModel.DegreeY);
                        break;

                    case Xamarin.Essentials.DisplayRotation.Rotation270:
                        SetSpiritLevel(-ViewModel.DegreeX, -ViewModel.DegreeY);
                        break;
                }
            });
        }

        private void SetSpiritLevel(float x, float y)
        {
            // Starts from the centred offset and subtracts factor pixels per degree. Example:
            // layout 1000, bubble 200, y = 2, factor 20 gives 400 - 40 = 360.
            spiritLevel.SetX(spiritLevelLayout.Height / 2 - spiritLevel.Height / 2 - y * factor);
            spiritLevel.SetY(spiritLevelLayout.Width / 2 - spiritLevel.Width / 2 - x * factor);

            // Shows one decimal place with no leading zeros beyond one digit; for example, 3.14
            // becomes "3.1°".
            degreeXTv.Text = $"{x:##0.0}°";
            degreeYTv.Text = $"{y:##0.0}°";
        }

        #region  Context Menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The listener argument is this activity, so a click on the item reaches
            // OnMenuItemClick.
            this.AddMenuItem(menu, this, "", "Home", Color.ParseColor(Core.Resources.Colors.C13), 1);

            return base.OnCreateOptionsMenu(menu);
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // Every item click navigates home; returning true consumes the event.
            ViewModel.NavigateHomeSelected.Execute();
            return true;
        }

        #endregion
    }
}
