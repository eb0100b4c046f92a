/*
 * Supplies the legal section's entries as an observable of view items, each pairing a localized
 * title with an action that opens a web view page. Titles come from the resource service and URLs
 * from the website service, both looked up by key when ReadAll runs, while navigation happens only
 * when an entry's action is invoked. ClearNavigation forwards to the navigation service so the
 * pages can be opened again.
 */
using System;
using MvvmCross.ViewModels;
using System.Reactive.Linq;
using System.Reactive;
using MelvaDex.Core.Services.Navigation;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Factories;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Services.Config.Website;

namespace MelvaDex.Core.Services.Legal
{
    public class LegalService : ILegalService
    {

        /// <summary>
        /// Injected once through the constructor and only read afterwards.
        /// </summary>
        private readonly INavigationService navigationService;
        private readonly IResourceService resourceService;
        private readonly IWebsiteService websiteService;
        public LegalService(INavigationService navigationService,IResourceService resourceService, IWebsiteService websiteService)
        {
            this.navigationService = navigationService;
            this.resourceService = resourceService;
            this.websiteService = websiteService;
        }


        /// <summary>
        /// All three entries share one view model type, so once one legal page is open the others
        /// are skipped until the guard is cleared.
        /// </summary>
        public IObservable<LegalViewItem> ReadAll()
        {

            // The legal notice entry takes its title from "legal_notice" but its URL from
            // "imprint", so the two keys are kept in step separately.
            var legalViews = new MvxObservableCollection<LegalViewItem>
            {
                LegalViewItemFactory.Create(resourceService.GetText("data_protection"),
                () => { navigationService.SingleNavigation<DorrerioBaseWebViewModel, WebViewParameter>(CreateParameter("data_protection"));}),

                LegalViewItemFactory.Create(resourceService.GetText("terms_of_use"),
                () => { navigationService.SingleNavigation<DorrerioBaseWebViewModel, WebViewParameter>(CreateParameter("terms_of_use"));}),

                LegalViewItemFactory.Create(resourceService.GetText("legal_notice"),
                () => { navigationService.SingleNavigation<DorrerioBaseWebViewModel, WebViewParameter>(CreateParameter("imprint"));})

            };
           // ToObservable emits the three entries in the order listed and then completes.
           return legalViews.ToObservable();

        }

        /// <summary>
        /// Legal pages show both the home navigation and the close icon, unlike the menu's FAQ
        /// page.
        /// </summary>
        private WebViewParameter CreateParameter(string key)
        {
            return new WebViewParameter {
                Url = websiteService.GetUrl(key),
                ShowHomeNavigation = true,
                ShowCloseIcon = true
            };
        }

        /// <summary>
        /// Delegates straight to the navigation service; nothing held by this class is reset.
        /// </summary>
        public void ClearNavigation()
        {
            navigationService.Clear();
        }
    }
}
