/*
 * Switches the app's country or language by reloading database tables from the matching config
 * files. A country change replaces the home, tool, configurator, website and legend tables. If the
 * selected language is not offered by that country, it then switches to the country's first
 * language, which replaces the resource texts. Each change ends with an
 * UpdateCountryLanguageMessage so subscribers can refresh.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Messages;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Config.Configurator;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Home;
using MelvaDex.Core.Services.Config.Language;
using MelvaDex.Core.Services.Config.Legend;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Config.Tool;
using MelvaDex.Core.Services.Config.Website;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.File;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.Services.CountryLanguage
{
    public class CountryLanguageService  : ICountryLanguageService
    {
        private readonly IFileService fileService;
        private readonly IResourceService resourceService;
        private readonly IHomeService homeService;
        private readonly IToolService toolService;
        private readonly IConfiguratorService configuratorService;
        private readonly IWebsiteService websiteService;
        private readonly ICountryService countryService;
        private readonly ILanguageService languageService;
        private readonly IPreferencesService preferencesService;
        private readonly ILegendService legendService;
        private readonly IMvxMessenger messenger;
        
        public CountryLanguageService(IFileService fileService, IResourceService resourceService, IHomeService homeService, IToolService toolService, IConfiguratorService configuratorService, IWebsiteService websiteService, ICountryService countryService, ILanguageService languageService, IPreferencesService preferencesService, ILegendService legendService, IMvxMessenger messenger)
        {
            this.fileService = fileService;
            this.resourceService = resourceService;
            this.homeService = homeService;
            this.toolService = toolService;
            this.configuratorService = configuratorService;
            this.websiteService = websiteService;
            this.countryService = countryService;
            this.languageService = languageService;
            this.preferencesService = preferencesService;
            this.legendService = legendService;
            this.messenger = messenger;
        }

        public void ChangeCountry(string id)
        {
            // A read or JSON error from the file service propagates to the caller before any table
            // is changed.
            var country = fileService.ReadCountryFile(id);
            // Tables are replaced one after another. If a later step throws, the earlier tables
            // already hold the new country's data.
            SaveHome(country.Homes);
            SaveTools(country.Tools);
            SaveConfigurators(country.Configurators);
            SaveWebsites(country.Websites);
            SaveLegend(country.Legend);
            var selectedLanguage = preferencesService.GetSelectedLanguagePref();

            var availableLanguagesById = countryService.GetAvailableLanguagesById(id);
            // For example, with "fr" selected and a country offering "de" and "en", "de" is stored
            // and its texts are loaded. If the country offers no languages, FirstOrDefault stores
            // null.
            if (!availableLanguagesById.Any(itemId => itemId == selectedLanguage))
            {
                preferencesService.SetSelectedLanguagePref(availableLanguagesById.FirstOrDefault());
                // The id is read back from preferences, so ChangeLanguage gets whatever the
                // preferences service stored.
                ChangeLanguage(preferencesService.GetSelectedLanguagePref());
            }
            
            // When the language changed above, subscribers receive this message twice: once from
            // ChangeLanguage and once here.
            messenger.Publish(new UpdateCountryLanguageMessage(this));
        }

        public void ChangeLanguage(string id)
        {
            // Only the resource table is replaced; the tables loaded for the country stay as they
            // are.
            SaveResources(fileService.ReadLanguageFile(id).Resources);
            messenger.Publish(new UpdateCountryLanguageMessage(this));
        }

        /// <summary>
        /// Each Save method empties its table and then inserts the file's entries, in two separate
        /// write transactions. Nothing from the previous selection remains.
        /// </summary>
        private void SaveResources(List<ResourceModel> resources)
        {
            resourceService.Clear();
            resourceService.Create(resources);
        }

        private void SaveConfigurators(List<ConfiguratorModel> configurators)
        {
            configuratorService.Clear();
            configuratorService.Create(configurators);
        }

        private void SaveTools(List<ToolModel> tools)
        {
            toolService.Clear();
            toolService.Create(tools);
        }

        private void SaveHome(List<HomeModel> homes)
        {
            homeService.Clear();
            homeService.Create(homes);
        }

        private void SaveWebsites(List<WebsiteModel> websites)
        {
            websiteService.Clear();
            websiteService.Create(websites);
        }
        
        private void SaveLegend(List<LegendModel> legend)
        {
            legendService.Clear();
            legendService.Create(legend);
        }

        /// <summary>
        /// Delegates to the country service.
        /// </summary>
        public bool CountryLanguageExists(string countryId, string languageId)
        {
            return countryService.CountryExistsWithLanguage(countryId, languageId);
        }
    }
}
