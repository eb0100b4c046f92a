using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MelvaDex.Core.Custom;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.ControlElement;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.Services.ScaleImage;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Scan
{
    /// <summary>
    /// Product scan: the view hands over the captured photo, which is sent to detection and its
    /// answer shown on the result page.
    /// </summary>
    public class ScanViewModel : DorrerioBaseViewModel
    {
        /// <summary>
        /// True while a photo is being detected; further photos are ignored meanwhile.
        /// </summary>
        private bool isDetecting;
        public bool IsDetecting { get => isDetecting; set { isDetecting = value; RaisePropertyChanged(() => IsDetecting); } }

        public ICommand ToggleScanCommand => new MvxCommand(() => ChangePresentation(new ToggleScanHint()));

        private readonly IResourceService resourceService;
        private readonly IScaleImageService scaleImageService;
        private readonly IControlElementService controlElementService;
        private readonly IPreferencesService preferencesService;
        private readonly IRestService restService;
        private readonly IDialogService dialogService;

        public ScanViewModel(IResourceService resourceService, IScaleImageService scaleImageService, IControlElementService controlElementService,
                             IPreferencesService preferencesService, IRestService restService, IDialogService dialogService)
        {
            this.resourceService = resourceService;
            this.scaleImageService = scaleImageService;
            this.controlElementService = controlElementService;
            this.preferencesService = preferencesService;
            this.restService = restService;
            this.dialogService = dialogService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("scan_title");
        }

        /// <summary>
        /// Called by the view with the captured JPEG. The photo goes out as a square of the scan
        /// resolution; with an answer the result page opens, without one a notice is shown.
        /// </summary>
        public async Task ProcessPhoto(byte[] photo)
        {
            if (IsDetecting)
            {
                return;
            }
            IsDetecting = true;
            DetectionResultDTO result;
            try
            {
                result = await Detect(new DetectionRequestDTO
                {
                    UniqueId = Guid.NewGuid().ToString(),
                    ClientId = GetClientId(),
                    Language = preferencesService.GetSelectedLanguagePref(),
                    Country = preferencesService.GetSelectedCountryPref(),
                    Data = scaleImageService.ScaleImage(photo, controlElementService.GetScanResolution())
                });
            }
            finally
            {
                IsDetecting = false;
            }

            if (result == null)
            {
                dialogService.ShowDialog(new DialogBuilder
                {
                    Title = resourceService.GetText("scan_no_result_title"),
                    Message = resourceService.GetText("scan_no_result_message"),
                    PositiveButtonText = resourceService.GetText("confirm")
                });
                return;
            }
            NavigateTo<ScanResultViewModel, ScanResultParameter>(new ScanResultParameter { ImageBytes = photo, Result = result });
        }

        /// <summary>
        /// Posts the request again until the answer is complete or the scan series
        /// (seconds) is over; gives the last answer received, or null when none came.
        /// </summary>
        private async Task<DetectionResultDTO> Detect(DetectionRequestDTO request)
        {
            var end = DateTime.UtcNow.AddSeconds(controlElementService.GetDurationScanSeries());
            DetectionResultDTO result = null;
            do
            {
                result = await restService.PostDetection(request) ?? result;
            }
            while ((result == null || !result.Complete) && DateTime.UtcNow < end);
            return result;
        }

        /// <summary>
        /// The client id is made on the first scan and kept.
        /// </summary>
        private string GetClientId()
        {
            if (preferencesService.GetClientId() == null)
            {
                preferencesService.SetClientId(Guid.NewGuid().ToString());
            }
            return preferencesService.GetClientId();
        }
    }
}
