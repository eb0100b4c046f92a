/*
 * Drives the upright spirit-level screen with the same reading loop as the flat screen. Unless the
 * screen is locked, each accelerometer sample goes to the spirit level service, the angles are
 * stored and the Interaction signal is raised. Calibration here stores a zero position for one
 * axis only, chosen from the display orientation. When the service reports a flip to flat, the
 * screen stops handling readings and navigates to FlatSpiritLevelViewModel. It passes the current
 * display rotation and leaves the accelerometer running for that screen.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MelvaDex.Core.Custom;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.SpiritLevel;
using MelvaDex.Core.ViewModels.Base;
using Xamarin.Essentials;

namespace MelvaDex.Core.ViewModels.Tools.SpiritLevel
{
    public class SpiritLevelViewModel : DorrerioBaseViewModel
    {
        #region ResourcePropertys

        /// <summary>
        /// Raised once per unlocked reading, after the angle fields are written.
        /// </summary>
        private readonly MvxInteraction interaction = new ();

        private float degreeX;
        private float degreeY;
        private bool isLocked;
        private bool isCalibrated;

        #endregion

        #region Serviceproperties

        private readonly IResourceService? resourceService;
        private readonly IDialogService? dialogService;
        private readonly ISpiritLevelService? spiritLevelService;

        private IDisposable? onChangeDisposable;
        /// <summary>
        /// Set only when flipping to flat, so that ViewDisappearing keeps the accelerometer
        /// running; Setup resets it.
        /// </summary>
        private bool keepAccelerometerAlive;
        /// <summary>
        /// Becomes true at the flip and is never cleared here, so all later readings are ignored.
        /// </summary>
        private bool isNavigating;
        /// <summary>
        /// Holds the display rotation captured at the flip, which is sent to the flat screen's
        /// Prepare.
        /// </summary>
        private DisplayRotation orientation;

        #endregion

        #region Properties

        public float DegreeX
        {
            get => degreeX;
            set
            {
                degreeX = value;
                RaisePropertyChanged(() => DegreeX);
            }
        }

        public float DegreeY
        {
            get => degreeY;
            set
            {
                degreeY = value;
                RaisePropertyChanged(() => DegreeY);
            }
        }

        public bool IsLocked
        {
            get => isLocked;
            set
            {
                isLocked = value;
                RaisePropertyChanged(() => IsLocked);
            }
        }

        public bool IsCalibrated
        {
            get => isCalibrated;
            set
            {
                isCalibrated = value;
                RaisePropertyChanged(() => IsCalibrated);
            }
        }

        public IMvxInteraction Interaction => interaction;

        #endregion

        #region Commands

        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        public ICommand LockSelected => new MvxCommand(ToggleLock);

        public ICommand CalibrationSelected => new MvxCommand(ToggleZeroPosition);

        #endregion

        #region Constructor

        public SpiritLevelViewModel(IResourceService resourceService, IDialogService dialogService, ISpiritLevelService spiritLevelService)
        {
            this.resourceService = resourceService;
            this.dialogService = dialogService;
            this.spiritLevelService = spiritLevelService;
        }

        #endregion

        #region Initialize

        public override void Setup()
        {
            base.Setup();
            LoadUI();
            // Only the Y zero position decides the calibrated state here, although
            // ToggleZeroPosition stores X instead when the display is not in landscape.
            IsCalibrated = spiritLevelService.IsZeroPositionYSet();
            keepAccelerometerAlive = false;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // The sensor is started only if idle, since a flip from the flat screen leaves it
            // monitoring.
            if (!Accelerometer.IsMonitoring)
                Accelerometer.Start(SensorSpeed.Game);
            // Replaces any previous subscription so each reading is handled once; SubscribeOn only
            // affects where the handler is attached.
            onChangeDisposable?.Dispose();
            onChangeDisposable = Observable.FromEventPattern<AccelerometerChangedEventArgs>
            (typeof(Accelerometer), nameof(Accelerometer.ReadingChanged))
                .SubscribeOn(Scheduler.Default)
                .Subscribe(e => AccelerometerOnChange(e.Sender, e.EventArgs));
        }

        private void AccelerometerOnChange(object? sender, AccelerometerChangedEventArgs e)
        {
            // Readings are ignored once a flip has begun.
            if (isNavigating) return;
            if (!IsLocked)
            {
                spiritLevelService.Calc(e.Reading.Acceleration.X, e.Reading.Acceleration.Y, e.Reading.Acceleration.Z);
                // These lines write the backing fields directly, so no DegreeX or DegreeY property
                // change is raised; the view is notified only through the interaction below.
                degreeX = spiritLevelService.GetDegreeX();
                degreeY = spiritLevelService.GetDegreeY();
                interaction.Raise();
            }
            // This runs even while locked, so the screen can flip while the angles are frozen.
            ChangeViewModel();
        }

        #endregion

        #region Business logic

        private void ToggleLock()
        {
            IsLocked = !IsLocked;
        }

        private void ToggleZeroPosition()
        {
            if (!IsLocked)
            {
                // The toggled value picks the branch: turning calibration on stores one axis, and
                // turning it off clears both.
                IsCalibrated = !IsCalibrated;
                if (IsCalibrated)
                {
                    Console.WriteLine($"Orientation: {DeviceDisplay.MainDisplayInfo.Orientation}");
                    // In landscape the Y zero position is stored, otherwise the X one; a device in
                    // portrait, for example, stores only X.
                    if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                        spiritLevelService.SetZeroPositionY();
                    else
                        spiritLevelService.SetZeroPositionX();
                }
                else
                {
                    spiritLevelService.ClearZeroPositionY();
                    spiritLevelService.ClearZeroPositionX();
                }
            }
            else
            {
                // While locked, calibration is left as it is and a localized dialog built from the
                // disable_lock texts is shown.
                var parameters = new DialogBuilder
                {
                    Title = resourceService.GetText("disable_lock_title"),
                    Message = resourceService.GetText("disable_lock_message"),
                    PositiveButtonText = resourceService.GetText("confirm")
                };

                dialogService.ShowDialog(parameters);
            }
        }

        #endregion

        #region Lifecycle

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            onChangeDisposable.Dispose();
            // A flip leaves the sensor running for the screen that takes over.
            if (!keepAccelerometerAlive)
                Accelerometer.Stop();
        }

        #endregion

        #region Functions

        private void NavigateToHome()
        {
            ChangePresentation(new NavigateToHomeHint());
            NavigateTo<HomeViewModel>();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("spirit_level_title");
        }

        private void ChangeViewModel()
        {
            if (spiritLevelService.FlipToFlat())
            {
                // The rotation is captured just before navigation, so the flat screen gets the
                // rotation at the moment of flipping; Prepare there maps Unknown to Rotation0.
                orientation = DeviceDisplay.MainDisplayInfo.Rotation;
                // isNavigating is set first to drop readings still arriving, then the subscription
                // is disposed and the sensor is kept alive for ViewDisappearing.
                isNavigating = true;
                onChangeDisposable.Dispose();
                keepAccelerometerAlive = true;
                NavigateTo<FlatSpiritLevelViewModel, DisplayRotation>(orientation,
                    Configuration.PresentationKeyReplace);
            }
        }

        #endregion
    }
}
