/*
 * Stores configurator entries and turns them into an ordered list of tappable items that each open
 * a web page. Create numbers the models by their position, and ReadAll sorts by that number, so
 * the list follows the order the models were passed in. Titles and URLs are resolved through the
 * resource service, and navigation runs through the injected navigation service.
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
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels;

namespace MelvaDex.Core.Services.Config.Configurator
{
    public class ConfiguratorService : DatabaseService<ConfiguratorModel>, IConfiguratorService
    {
        private readonly INavigationService navigationService;
        private readonly IResourceService resourceService;

        public ConfiguratorService(INavigationService navigationService, IResourceService resourceService)
        {
            this.navigationService = navigationService;
            this.resourceService = resourceService;
        }

        /// <summary>
        /// Sorts by the Index written in Create, maps each model to an item, and drops any null
        /// items before filling the observable collection.
        /// </summary>
        public MvxObservableCollection<ConfiguratorViewItem> ReadAll()
        {
            return new MvxObservableCollection<ConfiguratorViewItem>(
                this.Read()
                    .OrderBy(m => m.Index)
                    .Select(this.CreateViewItem)
                    .Where(viewItem => viewItem != null));
        }

        /// <summary>
        /// Writes every model in a single Realm transaction. The sequence is enumerated again on
        /// each step, so it must give the same order every time.
        /// </summary>
        public void Create(IEnumerable<ConfiguratorModel> models)
        {
            var realm = GetInstance();
            realm.Write(() =>
            {
                for (var i = 0; i < models.Count(); i++)
                {
                    var model = models.ElementAt(i);
                    // Overwrites any incoming Index with the position; for example, the third
                    // model passed in gets Index 2 and is listed third.
                    model.Index = i;
                    // Passing true to Add updates an existing object with the same primary key
                    // instead of failing on a duplicate.
                    realm.Add(model, true);

                    // Subscribers get one CreateMessage per model, sent from inside the write
                    // callback.
                    Messenger.Publish(new CreateMessage<ConfiguratorModel>(this, model));
                }
            });
        }

        private ConfiguratorViewItem CreateViewItem(ConfiguratorModel configuratorModel)
        {
            // The URL text is looked up once, when the item is built; the tap action captures that
            // string rather than looking it up again.
            string url = this.resourceService.GetText(configuratorModel.UrlResourceId);
            return ConfiguratorViewItemFactory.Create(this.resourceService.GetText(configuratorModel.ResourceId),
                configuratorModel.MediaId,
                () => this.navigationService.SingleNavigation<DorrerioWebViewModel, WebViewParameter>(this.CreateParameter(url)));
        }

        private WebViewParameter CreateParameter(string url)
        {
            // Every configurator page opens with home navigation shown.
            return new WebViewParameter()
            {
                Url = url,
                ShowHomeNavigation = true
            };
        }

        /// <summary>
        /// Hands off to the navigation service so callers can reset the navigation stack without
        /// holding that service themselves.
        /// </summary>
        public void ClearNavigation()
        {
            this.navigationService.Clear();
        }
    }
}
