/*
 * Shows the list of tools from the tool service, with a title from the resource service, when
 * Setup runs, and selecting an item runs that item's Action. While the view is visible it forwards
 * every accelerometer reading's X, Y and Z values to the spirit level service. On disappearing it
 * detaches from the sensor, stops it and switches the flashlight off.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Config.Tool;
using MelvaDex.Core.Services.SpiritLevel;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Tools
{
    public class ToolsViewModel : DorrerioBaseViewModel
    {
        private MvxObservableCollection<ToolViewItem> items = new MvxObservableCollection<ToolViewItem>();
        public MvxObservableCollection<ToolViewItem> Items
        {
            get { return items; }
            set
            {
                items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        #region Commands

        /// <summary>
        /// A new command is built on each read of this property, and a null item or an item without
        /// an Action does nothing.
        /// </summary>
        public ICommand ItemSelectedCommand => new MvxCommand<ToolViewItem>((item) => { item?.Action?.Invoke(); });

        #endregion Commands


        #region Injections

        private readonly IToolService toolService;
        private readonly IResourceService resourceService;
        private readonly ISpiritLevelService spiritLevelService;

        #endregion Injections


        public ToolsViewModel(IToolService toolService, IResourceService resourceService, ISpiritLevelService spiritLevelService)
        {
            this.toolService = toolService;
            this.resourceService = resourceService;
            this.spiritLevelService = spiritLevelService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        private void Accelerometer_ReadingChanged(object sender, AccelerometerChangedEventArgs e)
        {
            spiritLevelService.Calc(e.Reading.Acceleration.X, e.Reading.Acceleration.Y, e.Reading.Acceleration.Z);
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("tools_title");
            Items = toolService.ReadAll();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // This subscription is paired with the removal in ViewDisappearing, so repeated
            // appearances do not stack handlers.
            Accelerometer.ReadingChanged += Accelerometer_ReadingChanged;
            // Start is skipped if the sensor is already running, and on devices without an
            // accelerometer the exception is swallowed so the page still opens without
            // spirit-level readings.
            if (!Accelerometer.IsMonitoring)
            {
                try
                {
                    Accelerometer.Start(SensorSpeed.Game);
                }
                catch (FeatureNotSupportedException)
                {
                    // Feature not supported on device
                }
            }
            toolService.ClearNavigation();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            Accelerometer.ReadingChanged -= Accelerometer_ReadingChanged;
            if (Accelerometer.IsMonitoring)
            {
                Accelerometer.Stop();
            }
            // Leaving the tools page always turns the flashlight off, even if it was never
            // switched on.
            toolService.SetFlashLightOff();
        }
    }
}
