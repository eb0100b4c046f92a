/*
 * Drives the flat spirit-level screen. While the view is visible, it subscribes to accelerometer
 * readings and passes each one to the spirit level service. It then publishes the X and Y angles
 * through bindable properties and the Interaction signal. Lock freezes the displayed angles, and
 * calibration stores or clears zero positions for both axes in the service. After every reading,
 * the service is asked whether to flip. When it says so, the screen stops handling readings and
 * replaces itself with SpiritLevelViewModel, leaving the accelerometer running for the next
 * screen.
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
    public class FlatSpiritLevelViewModel : DorrerioBaseViewModel, IMvxViewModel<DisplayRotation>
    {
        #region ResourcePropertys

        /// <summary>
        /// Raised after each unlocked reading, once DegreeX and DegreeY hold the new sample, so the
        /// view gets one signal per sample.
        /// </summary>
        private readonly MvxInteraction interaction = new ();

        private float degreeX;
        private float degreeY;
        private bool isLocked;
        private bool isCalibrated;
        /// <summary>
        /// Read from the service in Setup; this class only exposes it to the view.
        /// </summary>
        private int degreeLimit;
        private DisplayRotation orientation;

        #endregion

        #region Serviceproperties

        private readonly IResourceService? resourceService;
        private readonly IDialogService? dialogService;
        private readonly ISpiritLevelService? spiritLevelService;

        /// <summary>
        /// The current ReadingChanged subscription, replaced in ViewAppearing and disposed when the
        /// view disappears or a flip starts.
        /// </summary>
        private IDisposable? onChangeDisposable;
        /// <summary>
        /// Set to true only by a flip, which tells ViewDisappearing not to stop the shared
        /// accelerometer; Setup resets it to false.
        /// </summary>
        private bool keepAccelerometerAlive;
        /// <summary>
        /// Once true, every later reading is ignored, so only one flip navigation can start;
        /// nothing in this class clears it.
        /// </summary>
        private bool isNavigating;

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

        public int DegreeLimit
        {
            get => degreeLimit;
            set
            {
                degreeLimit = value;
                RaisePropertyChanged(() => DegreeLimit);
            }
        }

        public DisplayRotation Orientation
        {
            get => orientation;
            set
            {
                orientation = value;
                RaisePropertyChanged(() => Orientation);
            }
        }

        public IMvxInteraction Interaction => interaction;

        #endregion

        #region Commands

        /// <summary>
        /// Each read of a command property builds a new MvxCommand around the same method.
        /// </summary>
        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        public ICommand LockSelected => new MvxCommand(ToggleLock);

        public ICommand CalibrationSelected => new MvxCommand(SetZeroPosition);

        #endregion

        #region Constructor

        public FlatSpiritLevelViewModel(IResourceService resourceService, IDialogService dialogService, ISpiritLevelService spiritLevelService)
        {
            this.resourceService = resourceService;
            this.dialogService = dialogService;
            this.spiritLevelService = spiritLevelService;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// An Unknown rotation falls back to Rotation0, so Orientation always holds a concrete
        /// rotation; passing Rotation90, for example, keeps Rotation90.
        /// </summary>
        public void Prepare(DisplayRotation parameter)
        {
            if (parameter != DisplayRotation.Unknown)
            {
                Orientation = parameter;
            }
            else
            {
                Orientation = DisplayRotation.Rotation0;
            }
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
            // The screen counts as calibrated only when both axes have a stored zero position,
            // which matches SetZeroPosition setting or clearing both together.
            IsCalibrated = spiritLevelService.IsZeroPositionXSet() && spiritLevelService.IsZeroPositionYSet();
            keepAccelerometerAlive = false;
            DegreeLimit = spiritLevelService.GetDegreeLimit();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // The other spirit-level screen may have left the sensor running after a flip, so it
            // is started only when it is not already monitoring.
            if (!Accelerometer.IsMonitoring)
                Accelerometer.Start(SensorSpeed.Game);
            // Drops any earlier subscription so that a view appearing again does not handle each
            // reading twice.
            onChangeDisposable?.Dispose();
            // SubscribeOn only moves the attaching of the handler onto the default scheduler;
            // readings are still handled on whatever thread raises ReadingChanged.
            onChangeDisposable = Observable.FromEventPattern<AccelerometerChangedEventArgs>
                    (typeof(Accelerometer), nameof(Accelerometer.ReadingChanged))
                .SubscribeOn(Scheduler.Default)
                .Subscribe(e => AccelerometerOnChange(e.Sender, e.EventArgs));
        }

        private void AccelerometerOnChange(object? sender, AccelerometerChangedEventArgs e)
        {
            // After a flip has begun, late readings are dropped so ChangeViewModel cannot navigate
            // a second time.
            if (isNavigating) return;
            // While locked, the last angles stay on screen, but the flip check below still runs on
            // every reading.
            if (!IsLocked)
            {
                // The service keeps the computed angles, so GetDegreeX and GetDegreeY must be read
                // after Calc to get this sample's values.
                spiritLevelService.Calc(e.Reading.Acceleration.X, e.Reading.Acceleration.Y, e.Reading.Acceleration.Z);
                DegreeX = spiritLevelService.GetDegreeX();
                DegreeY = spiritLevelService.GetDegreeY();
                interaction.Raise();
            }
            ChangeViewModel();
        }

        #endregion

        #region Business logic

        private void ToggleLock()
        {
            IsLocked = !IsLocked;
        }

        private void SetZeroPosition()
        {
            // IsCalibrated is toggled first and then picks the branch: going from false stores
            // both zero positions, going from true clears both.
            if (!IsLocked)
            {
                IsCalibrated = !IsCalibrated;
                if (IsCalibrated)
                {
                    spiritLevelService.SetZeroPositionX();
                    spiritLevelService.SetZeroPositionY();
                }
                else
                {
                    spiritLevelService.ClearZeroPositionX();
                    spiritLevelService.ClearZeroPositionY();
                }
            }
            else
            {
                // While locked, calibration is refused and IsCalibrated is left unchanged; instead
                // a localized dialog built from the disable_lock texts is shown.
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
            // The subscription is disposed before the sensor is dealt with, so no handler runs for
            // a view that is gone.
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
            // The order matters: isNavigating first blocks readings still arriving, then the
            // subscription is dropped, and keepAccelerometerAlive is set so that ViewDisappearing
            // leaves the sensor running.
            if (spiritLevelService.FlipToHorizontal())
            {
                isNavigating = true;
                onChangeDisposable.Dispose();
                keepAccelerometerAlive = true;
                // Navigates with Configuration.PresentationKeyReplace; unlike the opposite flip,
                // no rotation is passed in this direction.
                NavigateTo<SpiritLevelViewModel>(Configuration.PresentationKeyReplace);
            }
        }

        #endregion
    }
}
