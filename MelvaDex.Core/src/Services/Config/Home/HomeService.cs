/*
 * Stores home-screen entries and turns them into an ordered list of tiles, each with its own tap
 * action. Create numbers the models by their position, and ReadAll sorts by that number. A tile
 * with a URL resource opens the web view; any other tile is matched by its Id to a fixed screen,
 * and an entry with neither is left out of the list. Tap actions run through the navigation
 * service, and one of them also reads the tutorial preference.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.Messages;
using MelvaDex.Core.Services.Navigation;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels;
using MelvaDex.Core.ViewModels.Instructions;
using MelvaDex.Core.ViewModels.Scan;
using MelvaDex.Core.ViewModels.Scan.Tutorial;
using MelvaDex.Core.ViewModels.Tools;

namespace MelvaDex.Core.Services.Config.Home
{
    public class HomeService : DatabaseService<HomeModel>, IHomeService
    {
        private readonly IResourceService resourceService;
        private readonly INavigationService navigationService;
        private readonly IPreferencesService preferencesService;

        /// <summary>
        /// The parameter order here differs from the order of the fields, so registration by type
        /// matters rather than by position.
        /// </summary>
        public HomeService(IResourceService resourceService, IPreferencesService preferencesService, INavigationService navigationService)
        {
            this.resourceService = resourceService;
            this.navigationService = navigationService;
            this.preferencesService = preferencesService;
        }

        /// <summary>
        /// Entries that CreateViewItem cannot map come back as null and are dropped here, so the
        /// tile count can be lower than the number of stored entries.
        /// </summary>
        public MvxObservableCollection<HomeViewItem> ReadAll()
        {
            return new MvxObservableCollection<HomeViewItem>(
                this.Read()
                .OrderBy(m => m.Index)
                .Select(CreateViewItem)
                .Where(viewItem => viewItem != null));
        }

        /// <summary>
        /// All models are written in one Realm transaction. Add with true replaces an existing
        /// object that has the same primary key. Index is overwritten with the position, so the
        /// first model gets 0, the second 1, and so on. The sequence is enumerated again on each
        /// step, so it must give the same order every time. One CreateMessage is published per
        /// model.
        /// </summary>
        public void Create(IEnumerable<HomeModel> models)
        {
            Realms.Realm realm = GetInstance();
            realm.Write(() => 
            {
                for (int i = 0; i < models.Count(); i++)
                {
                    HomeModel model = models.ElementAt(i);
                    model.Index = i;
                    realm.Add(model, true);

                    Messenger.Publish(new CreateMessage<HomeModel>(this, model));
                }
            });
        }
       
        /// <summary>
        /// Builds the tile for one entry. The title is resolved first for every branch.
        /// </summary>
        private HomeViewItem CreateViewItem(HomeModel homeModel)
        {
            string title = this.resourceService.GetText(homeModel.ResourceId);

            // A URL resource takes priority over the Id: such a tile always opens the web view,
            // whatever its Id. The URL is resolved once, here, and the lambda captures that
            // string.
            if (!string.IsNullOrEmpty(homeModel.UrlResourceId))
            {
                string url = resourceService.GetText(homeModel.UrlResourceId);
                return HomeViewItemFactory.Create(title, homeModel.MediaId, homeModel.BadgeId,
                      () => this.navigationService.SingleNavigation<DorrerioWebViewModel, WebViewParameter>(this.CreateParameter(url)));
            }

            // Only entries whose Id exactly matches one of these fixed values get a tile; any
            // other Id falls through to the null return.
            switch (homeModel.Id)
            {
                case "b36b1ed4-53ec-4d87-84fb-1efdbdb4e4c5":
                    return HomeViewItemFactory.Create(title, homeModel.MediaId, homeModel.BadgeId,
                       () =>
                       {
                           // The preference is read each time the tile is tapped, not when it is
                           // built. When it is true the scan screen opens directly; otherwise the
                           // tutorial pager opens first.
                           if (this.preferencesService.GetTutorialPref())
                           {
                               this.navigationService.SingleNavigation<ScanViewModel>();
                               return;
                           }

                           navigationService.SingleNavigation<TutorialPagerViewModel>();
                       });
                case "d17324f0-31fd-405f-9588-5dbce89d22bc":
                    return HomeViewItemFactory.Create(title, homeModel.MediaId, homeModel.BadgeId,
                        () => this.navigationService.SingleNavigation< ToolsViewModel>());
                case "62a89811-5bc1-4a54-a6c9-a7150f5edf8d":
                    // This and the next two cases pass the entry's MediaId as the navigation
                    // parameter for the target screen.
                    return HomeViewItemFactory.Create(title, homeModel.MediaId, homeModel.BadgeId,
                       () => this.navigationService.SingleNavigation<ConfiguratorViewModel, string>(homeModel.MediaId));
                case "ba368ffc-48e7-4e4e-8e0b-676563460ccb":
                    return HomeViewItemFactory.Create(title, homeModel.MediaId, homeModel.BadgeId, 
                        () => this.navigationService.SingleNavigation<FavoritesViewModel, string>(homeModel.MediaId));
                case "cf0b711d-8bc3-4de6-8f9b-c9c3bfdb6ffe":
                    return HomeViewItemFactory.Create(title, homeModel.MediaId, homeModel.BadgeId, 
                        () => this.navigationService.SingleNavigation<InstructionsViewModel, string>(homeModel.MediaId));
            }

            // No URL resource and no known Id: ReadAll filters this null out.
            return null;
        }

        private WebViewParameter CreateParameter(string url)
        {
            // Web pages opened from the home screen always show home navigation.
            return new WebViewParameter()
            {
                Url = url,
                ShowHomeNavigation = true
            };
        }

        public void ClearNavigation()
        {
            this.navigationService.Clear();
        }
    }
}
