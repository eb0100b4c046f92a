/*
 * Shows the photo and the products a detection returned, both passed in a ScanResultParameter.
 * Prepare keeps the DetectionResultDTO and maps each entry of its Results to a ScanResultViewItem,
 * and Setup then loads the texts. The result field is shared by the feedback and navigation paths,
 * so Prepare must run before any command fires. The match and no-match commands send one feedback
 * for the whole list through IRestService. Selecting a row opens ProductDetailViewModel, and the
 * home command issues a presentation hint before showing HomeViewModel.
 */
using System;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.PresentationHint;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Scan
{
    /// <summary>
    /// The scanned photo with the products detection found; the user rates the whole list, or
    /// opens one product.
    /// </summary>
    public class ScanResultViewModel : DorrerioBaseViewModel, IMvxViewModel<ScanResultParameter>
    {
        /// <summary>
        /// Holds the array from the parameter itself, not a copy.
        /// </summary>
        private byte[] imageBytes;
        public byte[] ImageBytes { get => imageBytes; set { imageBytes = value; RaisePropertyChanged(() => ImageBytes); } }

        private MvxObservableCollection<ScanResultViewItem> scanResults = new MvxObservableCollection<ScanResultViewItem>();
        public MvxObservableCollection<ScanResultViewItem> ScanResults
        {
            get => scanResults;
            set { scanResults = value; RaisePropertyChanged(() => ScanResults); }
        }

        private string ratingTitle;
        public string RatingTitle { get => ratingTitle; set { ratingTitle = value; RaisePropertyChanged(() => RatingTitle); } }

        private string legend;
        public string Legend { get => legend; set { legend = value; RaisePropertyChanged(() => Legend); } }

        public ICommand ItemSelectedCommand => new MvxCommand<ScanResultViewItem>(Navigate);
        /// <summary>
        /// The status sent is a FeedbackStatus constant: 1 for Match, 0 for NoMatch.
        /// </summary>
        public ICommand MatchFoundCommand => new MvxCommand(() => SendFeedback(FeedbackStatus.Match));
        public ICommand NoMatchFoundCommand => new MvxCommand(() => SendFeedback(FeedbackStatus.NoMatch));
        public ICommand ShowLegendCommand => new MvxCommand(() => NavigateTo<LegendViewModel>());
        public ICommand NavigateHomeSelected => new MvxCommand(NavigateToHome);

        /// <summary>
        /// Set only in Prepare. SendFeedback and Navigate read it, so both throw
        /// NullReferenceException if Prepare has not run.
        /// </summary>
        private DetectionResultDTO result;

        private readonly IResourceService resourceService;
        private readonly IRestService restService;

        public ScanResultViewModel(IResourceService resourceService, IRestService restService)
        {
            this.resourceService = resourceService;
            this.restService = restService;
        }

        public void Prepare(ScanResultParameter parameter)
        {
            // A null parameter throws here, before any field is set.
            ImageBytes = parameter.ImageBytes;
            result = parameter.Result;
            // The collection constructor runs the Select at once, so every DTO is mapped here and
            // rows follow the order of Results. An empty Results gives an empty list; a null one
            // throws ArgumentNullException.
            ScanResults = new MvxObservableCollection<ScanResultViewItem>(result.Results.Select(dto =>
                ScanResultViewItemFactory.Create(dto.ThumbnailUrl, dto.Text, dto.SubText, dto.ModelNr, dto.Propability, dto.CatalogUrl, dto.Icons)));
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("scan_result_title");
            RatingTitle = resourceService.GetText("rating_title");
            Legend = resourceService.GetText("legend");
        }

        /// <summary>
        /// Rates the whole list, naming every model number it showed.
        /// </summary>
        private void SendFeedback(int status)
        {
            // Every model number in Results is sent, in order, whichever rows were opened. The
            // empty Subscribe starts the sequence and discards what it yields, so nothing here
            // waits for the reply.
            restService.SendFeedback(result.RequestId, result.UniqueId, result.Results.Select(dto => dto.ModelNr).ToArray(), status).Subscribe();
        }

        private void Navigate(ScanResultViewItem item)
        {
            if (item != null)
            {
                // RequestId and ResultId come from the whole detection. ModelNr, Title and
                // Subtitle come from the chosen row.
                NavigateTo<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter
                {
                    Url = item.URL,
                    ShowHomeNavigation = true,
                    ShowScanNavigation = true,
                    RequestId = result.RequestId,
                    ResultId = result.UniqueId,
                    ModelNr = item.ModelNr,
                    Title = item.Title,
                    Subtitle = item.Subtitle
                });
            }
        }

        private void NavigateToHome()
        {
            // The hint is issued before HomeViewModel is requested.
            ChangePresentation(new NavigateToHomeHint());
            NavigateTo<HomeViewModel>();
        }
    }

    /// <summary>
    /// The status values sent with a feedback.
    /// </summary>
    public static class FeedbackStatus
    {
        /// <summary>
        /// These ints are passed unchanged as the status argument of SendFeedback.
        /// </summary>
        public const int NoMatch = 0;
        public const int Match = 1;
    }
}
