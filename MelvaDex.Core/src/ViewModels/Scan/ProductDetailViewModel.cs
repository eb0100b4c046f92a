/*
 * Shows a scanned product's web page with a favorite toggle and two rating buttons that send match
 * or no-match feedback. Prepare stores the parameter that SendFeedback and CreateFavorite read
 * later, so both need Prepare to have run before any tap. Setup loads the heading shown above the
 * rating buttons.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Favorite;
using MelvaDex.Core.Services.Rest;

namespace MelvaDex.Core.ViewModels.Scan
{
    /// <summary>
    /// The page of one scanned product: it can be kept as a favorite and rated as the right or
    /// wrong match.
    /// </summary>
    public class ProductDetailViewModel : DorrerioWebViewModel, IMvxViewModel<ProductDetailParameter>
    {
        private string ratingTitle;
        public string RatingTitle { get => ratingTitle; set { ratingTitle = value; RaisePropertyChanged(() => RatingTitle); } }

        private bool showFavorite;
        public bool ShowFavorite { get => showFavorite; set { showFavorite = value; RaisePropertyChanged(() => ShowFavorite); } }

        /// <summary>
        /// Both ratings go through SendFeedback and differ only in the FeedbackStatus value they
        /// pass.
        /// </summary>
        public ICommand MatchFoundCommand => new MvxCommand(() => SendFeedback(FeedbackStatus.Match));
        public ICommand NoMatchFoundCommand => new MvxCommand(() => SendFeedback(FeedbackStatus.NoMatch));

        /// <summary>
        /// Set in Prepare; it supplies the request, result and model ids for the feedback and the
        /// title and subtitle of a new favorite.
        /// </summary>
        private ProductDetailParameter product;

        private readonly IResourceService resourceService;
        private readonly IRestService restService;

        public ProductDetailViewModel(IFavoriteService favoriteService, IResourceService resourceService, IRestService restService) : base(favoriteService)
        {
            this.resourceService = resourceService;
            this.restService = restService;
        }

        public void Prepare(ProductDetailParameter parameter)
        {
            // The parameter is also handed to the base class, since it is a WebViewParameter.
            base.Prepare(parameter);
            product = parameter;
            // A product without a page has nothing to keep.
            ShowFavorite = !string.IsNullOrEmpty(parameter.Url);
        }

        public override void Setup()
        {
            base.Setup();
            RatingTitle = resourceService.GetText("rating_title");
        }

        /// <summary>
        /// The single model number goes out as a one-element array; the answer of the call is not
        /// read.
        /// </summary>
        private void SendFeedback(int status)
        {
            restService.SendFeedback(product.RequestId, product.ResultId, new[] { product.ModelNr }, status).Subscribe();
        }

        /// <summary>
        /// Named after the product rather than the page title.
        /// </summary>
        protected override FavoriteModel CreateFavorite() => FavoriteModelFactory.Create(product.Title, product.Subtitle, Url);
    }
}
