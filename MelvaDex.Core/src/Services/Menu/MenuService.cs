/*
 * Builds the app menu as a list of four entries, home, settings, FAQ and help, and legal, each
 * with a localized title, an icon name and an action that navigates through the navigation
 * service's single navigation. Only the FAQ entry passes a parameter, a web view parameter whose
 * URL the website service resolves from the "faq" key. The lambdas capture this service, so the
 * navigation call is made when an entry is tapped, not when the menu is built, and ClearNavigation
 * lets an entry be opened again afterwards.
 */
using MvvmCross.ViewModels;
using System.Reactive.Linq;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Navigation;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.Factories;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Menu.Settings;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.ViewModels.Menu;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Config.Website;

namespace MelvaDex.Core.Services.Menu
{
    public class MenuService : IMenuService
    {

        /// <summary>
        /// Set once by the constructor; the argument order there differs from the assignment order,
        /// which does not matter.
        /// </summary>
        private readonly IResourceService resourceService;
        private readonly INavigationService navigationService;
        private readonly IPreferencesService preferencesService;
        private readonly IWebsiteService websiteService;

        public MenuService(IResourceService resourceService, IPreferencesService preferencesService, IWebsiteService websiteService, INavigationService navigationService)
        {
            this.resourceService = resourceService;
            this.navigationService = navigationService;
            this.websiteService = websiteService;
            this.preferencesService = preferencesService;
        }




        /// <summary>
        /// Builds a fresh menu on each call; item titles come from the resource texts and the
        /// second argument names the icon.
        /// </summary>
        public MvxObservableCollection<MenuViewItem> ReadAll()
        {

            // Entries appear in the menu in the order they are added here.
            return new MvxObservableCollection<MenuViewItem>
            {

              
               MenuViewItemFactory.Create(resourceService.GetText("home"), "Home", 
                   () => { navigationService.SingleNavigation<HomeViewModel>(); }),

              
                MenuViewItemFactory.Create(resourceService.GetText("settings"), "Settings", 
                    () => { navigationService.SingleNavigation<SettingsViewModel>(); }),

              
                
                MenuViewItemFactory.Create(resourceService.GetText("faq_help"), "Questionmark", 
                    () => { navigationService.SingleNavigation<FAQViewModel,WebViewParameter>(CreateParameter("faq")); }),
                  
                
                MenuViewItemFactory.Create(resourceService.GetText("legal"), "Paragraph", 
                    () => { navigationService.SingleNavigation<LegalViewModel>(); }),

            };
        }

        /// <summary>
        /// Only Url is set, so the other display options keep whatever WebViewParameter itself
        /// initializes them to.
        /// </summary>
        private WebViewParameter CreateParameter(string key)
        {
            return new WebViewParameter
            {
                Url = websiteService.GetUrl(key),
            };
        }


        /// <summary>
        /// Resets the single-navigation guard so any menu entry can be opened again.
        /// </summary>
        public void ClearNavigation()
        {
            navigationService.Clear();
        }
    }
}
