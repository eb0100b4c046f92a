/*
 * Turns each code the camera decodes into a product link and opens that link in a web page.
 * OnResult picks one of three lookups by the form of the code. It blocks further codes through
 * isLookingUp until the lookup answers or fails, and keeps a code that gave no link in failedCode,
 * so repeated reports of that code do not reopen the notice. ViewAppearing rechecks network access
 * on each appearance, and LoadUI fills the title and the no-connection text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using Xamarin.Essentials;
using ZXing;
using ZXing.Mobile;
using MelvaDex.Core.Custom;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Scan
{
    /// <summary>
    /// Code scan: a QR code or an EAN barcode leads to the product's page.
    /// </summary>
    public class QRScanViewModel : DorrerioBaseViewModel
    {
        private bool internetAccess;
        public bool InternetAccess { get => internetAccess; set { internetAccess = value; RaisePropertyChanged(() => InternetAccess); } }

        private string noInternetAccess;
        public string NoInternetAccess { get => noInternetAccess; set { noInternetAccess = value; RaisePropertyChanged(() => NoInternetAccess); } }

        /// <summary>
        /// Only QR codes and the two EAN formats are requested from the scanner.
        /// </summary>
        public MobileBarcodeScanningOptions ScanningOptions { get; } = new MobileBarcodeScanningOptions
        {
            PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE, BarcodeFormat.EAN_13, BarcodeFormat.EAN_8 }
        };

        /// <summary>
        /// The view carries out the toggle through the presentation hint.
        /// </summary>
        public ICommand ToggleScanCommand => new MvxCommand(() => ChangePresentation(new ToggleScanHint()));

        /// <summary>
        /// The scanner keeps reporting the code in view; codes are ignored while one is looked up.
        /// </summary>
        private bool isLookingUp;

        /// <summary>
        /// A code that found no product is not looked up again while it stays in view.
        /// </summary>
        private string failedCode;

        private readonly IResourceService resourceService;
        private readonly IRestService restService;
        private readonly IDialogService dialogService;

        public QRScanViewModel(IResourceService resourceService, IRestService restService, IDialogService dialogService)
        {
            this.resourceService = resourceService;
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
            Title = resourceService.GetText("qr_scan_title");
            NoInternetAccess = resourceService.GetText("no_internet_access");
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Rechecked on every appearance, not only at setup, so coming back to the screen shows
            // the current connection state.
            InternetAccess = Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Called by the scanner for each decoded code.
        /// </summary>
        public void OnResult(Result result)
        {
            // failedCode holds only the last code that gave no link. For example, if code A fails,
            // then code B succeeds, A is still ignored. A can be looked up again only after some
            // other code has failed.
            if (result == null || isLookingUp || result.Text == failedCode)
            {
                return;
            }
            // Set before the lookup starts, so codes reported while it runs are dropped.
            isLookingUp = true;
            // A code holds a redirecting link, an EAN (digits only) or a model number.
            var code = result.Text;
            (Uri.IsWellFormedUriString(code, UriKind.Absolute) ? restService.GetFullUrl(code)
                : code.All(char.IsDigit) ? restService.GetDeeplinkEan(code) : restService.GetDeeplinkModel(code))
                .Subscribe(link =>
                {
                    // A null or empty link means no product. For example, "12345678" is all
                    // digits, so it went to GetDeeplinkEan; an empty answer stores it as
                    // failedCode.
                    if (string.IsNullOrEmpty(link))
                    {
                        failedCode = code;
                        dialogService.ShowDialog(new DialogBuilder
                        {
                            Title = resourceService.GetText("qr_no_product_title"),
                            Message = resourceService.GetText("qr_no_product_message"),
                            PositiveButtonText = resourceService.GetText("confirm")
                        });
                    }
                    else
                    {
                        // The opened page offers navigation both home and back to scanning.
                        NavigateTo<DorrerioWebViewModel, WebViewParameter>(new WebViewParameter { Url = link, ShowHomeNavigation = true, ShowScanNavigation = true });
                    }
                    // Cleared after the notice or the navigation has started, and also in the
                    // error handler, so a failed request does not keep later codes blocked.
                    isLookingUp = false;
                }, _ => isLookingUp = false);
        }
    }
}
