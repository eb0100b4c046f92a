/*
 * Keeps the local stores of index, countries, languages, media, unit-conversion categories and
 * control elements up to date. It fills them from bundled loaders on first start, or from the REST
 * service later. SyncAllInitial runs each loader in a fixed order and replaces every store whole.
 * SyncAll fetches the remote index and checks five sections. For each section whose remote version
 * is above the stored one, it downloads the data, writes it, and records the new version through
 * the index service. Country and language resources are also written as files, and only the
 * selected country's or language's resource fills the matching stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.ResourceLoader;
using MelvaDex.Core.Services.Config.ControlElement;
using MelvaDex.Core.Services.Config.Configurator;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Home;
using MelvaDex.Core.Services.Config.Index;
using MelvaDex.Core.Services.Config.Language;
using MelvaDex.Core.Services.Config.Legend;
using MelvaDex.Core.Services.Config.Media;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Config.Tool;
using MelvaDex.Core.Services.Config.Website;
using MelvaDex.Core.Services.File;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryAngleService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryAreaService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryLengthService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryMassService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryPressureService;
using MelvaDex.Core.Services.UnitConverter.Category.CategorySpeedService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryTemperatureService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryVolumeService;
using MelvaDex.Core.Services.UnitConverter.Category.CategoryWaterHardnessService;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Sync
{
    /// <summary>
    /// Keeps no mutable state of its own beyond the loaders; all persistence goes through the
    /// injected services, so overlapping syncs write to the same stores.
    /// </summary>
    public class SyncService : ISyncService
    {
        /// <summary>
        /// Stores and transport used by the remote sync. indexService holds the per-section
        /// versions that decide whether a section is downloaded again.
        /// </summary>
        private readonly IRestService restService;
        private readonly IIndexService indexService;
        private readonly IResourceService resourceService;
        private readonly IConfiguratorService configuratorService;
        private readonly IToolService toolService;
        private readonly IHomeService homeService;
        private readonly IWebsiteService websiteService;
        private readonly ILegendService legendService;
        private readonly IMediaService mediaService;
        private readonly IFileService fileService;
        private readonly ICountryService countryService;
        private readonly ILanguageService languageService;
        private readonly IControlElementService controlElementService;

        /// <summary>
        /// Loaders for the bundled data read by SyncAllInitial. They are created in the constructor
        /// rather than injected, so each SyncService has its own set.
        /// </summary>
        private readonly ControlElementsLoader controlElementsLoader;
        private readonly CountriesLoader countriesLoader;
        private readonly CountryResourceLoader countryResourceLoader;
        private readonly IndexLoader indexLoader;
        private readonly LanguagesLoader languageLoader;
        private readonly LanguageResourceLoader languageResourceLoader;
        private readonly MediaLoader mediaLoader;
        private readonly UnitConverterLoader unitConverterLoader;
        private readonly InitImageLoader initImageLoader;

        /// <summary>
        /// One store per unit-conversion category; each receives a single model, and that model is
        /// replaced whole on every save.
        /// </summary>
        private readonly ICategoryAngleService categoryAngleService;
        private readonly ICategoryAreaService categoryAreaService;
        private readonly ICategoryLengthService categoryLengthService;
        private readonly ICategoryMassService categoryMassService;
        private readonly ICategoryPressureService categoryPressureService;
        private readonly ICategorySpeedService categorySpeedService;
        private readonly ICategoryTemperatureService categoryTemperatureService;
        private readonly ICategoryVolumeService categoryVolumeService;
        private readonly ICategoryWaterHardnessService categoryWaterHardnessService;

        /// <summary>
        /// Supplies the selected country and language ids that decide which downloaded resource
        /// also fills the in-app stores.
        /// </summary>
        private readonly IPreferencesService preferencesService;

        public SyncService(
            IRestService restService,
            IIndexService indexService,
            IResourceService resourceService,
            IConfiguratorService configuratorService,
            IToolService toolService,
            IHomeService homeService,
            IWebsiteService websiteService,
            ILegendService legendService,
            IMediaService mediaService,
            IFileService fileService,
            ICountryService countryService,
            ILanguageService languageService,
            IControlElementService controlElementService,
            ICategoryLengthService categoryLengthService,
            ICategoryAngleService categoryAngleService, 
            ICategoryAreaService categoryAreaService,
            ICategoryMassService categoryMassService,
            ICategoryPressureService categoryPressureService,
            ICategorySpeedService categorySpeedService, 
            ICategoryTemperatureService categoryTemperatureService,
            ICategoryVolumeService categoryVolumeService,
            ICategoryWaterHardnessService categoryWaterHardnessService,
            IPreferencesService preferencesService)
        {
            this.restService = restService;
            this.indexService = indexService;
            this.resourceService = resourceService;
            this.configuratorService = configuratorService;
            this.toolService = toolService;
            this.homeService = homeService;
            this.websiteService = websiteService;
            this.legendService = legendService;
            this.mediaService = mediaService;
            this.fileService = fileService;
            this.controlElementService = controlElementService;
            this.countryService = countryService;
            this.languageService = languageService;
            this.categoryLengthService = categoryLengthService;
            this.categoryAngleService = categoryAngleService;
            this.categoryAreaService = categoryAreaService;
            this.categoryMassService = categoryMassService;
            this.categoryPressureService = categoryPressureService;
            this.categorySpeedService = categorySpeedService;
            this.categoryTemperatureService = categoryTemperatureService;
            this.categoryVolumeService = categoryVolumeService;
            this.categoryWaterHardnessService = categoryWaterHardnessService;
            this.preferencesService = preferencesService;

            controlElementsLoader = new ControlElementsLoader();
            countriesLoader = new CountriesLoader();
            countryResourceLoader = new CountryResourceLoader();
            indexLoader = new IndexLoader();
            languageLoader = new LanguagesLoader();
            languageResourceLoader = new LanguageResourceLoader();
            mediaLoader = new MediaLoader();
            unitConverterLoader = new UnitConverterLoader();
            initImageLoader = new InitImageLoader();
        }

        /// <summary>
        /// The remote sync is exactly the index load, because LoadIndex chains every section after
        /// the index response.
        /// </summary>
        public IObservable<Unit> SyncAll()
        {
            return LoadIndex();
        }

        public IObservable<Unit> LoadIndex()
        {
            // Defer makes each subscription fetch the index afresh, so resubscribing repeats the
            // whole check instead of replaying an earlier result.
            return Observable.Defer(() => restService.GetIndexDTO()
                    .SelectMany(dto => {
                        // Sections run one after another through Concat. Each CheckAndLoad body is
                        // deferred, so the next section's request starts only when the previous
                        // one completes, and an error in one ends the chain before later sections.
                        // All five stored versions are read here, before any section runs.
                        // SingleOrDefault throws if two indices share an id.
                        if(dto != null && dto.Indices.Count > 0)
                            return CheckAndLoadCountries(dto.Indices.SingleOrDefault(model => model.Id.Equals(Configuration.CountriesKey)), indexService.GetCountriesVersion())
                                .Concat(CheckAndLoadLanguages(dto.Indices.SingleOrDefault(model => model.Id.Equals(Configuration.LanguagesKey)), indexService.GetLanguageVersion()))
                                .Concat(CheckAndLoadMedia(dto.Indices.SingleOrDefault(model => model.Id.Equals(Configuration.MediaKey)), indexService.GetMediaVersion()))
                                .Concat(CheckAndLoadUnitConversion(dto.Indices.SingleOrDefault(model => model.Id.Equals(Configuration.UnitConversionKey)), indexService.GetUnitConversionVersion()))
                                .Concat(CheckAndLoadControlElements(dto.Indices.SingleOrDefault(model => model.Id.Equals(Configuration.ControlElementsKey)), indexService.GetControlElementsVersion()));
                            
                        // A null response or an empty index list emits one Unit and stores
                        // nothing, so subscribers still see a completed sync.
                        return Observable.Return(Unit.Default);
                    })
            );
        }

        /// <summary>
        /// Only a strictly greater remote version triggers work. Example: stored 2 and remote 3
        /// downloads the list, while remote 2 or 1 emits one Unit and leaves every store alone.
        /// </summary>
        private IObservable<Unit> CheckAndLoadCountries(Models.Configs.IndexModel indexModel, double version) 
        {
            return Observable.Defer(() => {
                if(indexModel.Version > version) 
                {
                    // Every changed country resource is handled first; only after that whole
                    // stream completes does Concat start the step that writes the version and the
                    // list.
                    return restService.GetCountriesDTO().SelectMany(countriesDTO => {
                            return CheckAndSaveCountry(countriesDTO.Countries)
                                .Concat(Observable.Defer(() => Observable.Start(() => {
                                // The new version is stored only with its data, so a failed
                                // download is tried again on the next sync.
                                indexService.Create(indexModel);
                                // Because SaveCountries runs after CheckAndSaveCountry,
                                // countryService.Read() in the resource check still returns the
                                // previous list, so each country is compared with its old version.
                                return SaveCountries(countriesDTO.Countries);
                            })));
                        });
                }
                return Observable.Return(Unit.Default);
            });
        }

        /// <summary>
        /// Emits one Unit per country. Requests for different countries are merged by SelectMany,
        /// so they may overlap and finish in any order.
        /// </summary>
        private IObservable<Unit> CheckAndSaveCountry(List<CountryModel> countries)
        {
            return countries.ToObservable()
                .SelectMany(newModel => {
                    // The stored list is read and searched again for every incoming country.
                    var oldModel = countryService.Read().FirstOrDefault(model => newModel.Id.Equals(model.Id));
                    // A country not stored yet, or with a higher version, is fetched. Example:
                    // stored 4 and new 5 fetches; new 4 skips with a single Unit.
                    if(oldModel == null || newModel.Version > oldModel.Version) 
                    {
                        // A resource that does not come ends the sync with an error, before the
                        // list and its version are stored, so the next sync fetches it again.
                        return restService.GetCountryResourceDTO(newModel.Id).SingleAsync().Select(countryResourceDTO => {
                            // The resource is written only when its version equals the list
                            // entry's version. On a mismatch nothing is saved, but Unit is still
                            // emitted and the sync carries on.
                            if(newModel.Version == countryResourceDTO.Version) {
                                // The file name comes from the format string in Configuration,
                                // with the country id as its argument.
                                var filename = string.Format(Configuration.CountryResourceKey, newModel.Id);
                                fileService.WriteFile(filename, countryResourceDTO.ToString());
                                // Only the selected country replaces the home, tool, configurator,
                                // website and legend stores; every other country is kept as a file
                                // alone.
                                if(newModel.Id.Equals(preferencesService.GetSelectedCountryPref())) {
                                    SaveHome(countryResourceDTO.Homes);
                                    SaveTools(countryResourceDTO.Tools);
                                    SaveConfigurators(countryResourceDTO.Configurators);
                                    SaveWebsites(countryResourceDTO.Websites);
                                    SaveLegend(countryResourceDTO.Legend);
                                }
                            }
                            return Unit.Default;
                        });
                    }
                    return Observable.Return(Unit.Default);
                });
        }

        /// <summary>
        /// Follows the same flow as the country section: changed resources first, then the version
        /// and the language list together, written via Observable.Start on the default scheduler.
        /// </summary>
        private IObservable<Unit> CheckAndLoadLanguages(Models.Configs.IndexModel indexModel, double version) 
        {
            return Observable.Defer(() => {
                if(indexModel.Version > version) 
                {
                    return restService.GetLanguagesDTO().SelectMany(languagesDTO => {
                            return CheckAndSaveLanguage(languagesDTO.Languages)
                                .Concat(Observable.Defer(() => Observable.Start(() => {
                                // The version and the list are written together, and only after
                                // every changed resource has been handled.
                                indexService.Create(indexModel);
                                return SaveLanguages(languagesDTO.Languages);
                            })));
                        });
                }
                return Observable.Return(Unit.Default);
            });
        }

        private IObservable<Unit> CheckAndSaveLanguage(List<LanguageModel> languages)
        {
            return languages.ToObservable()
                .SelectMany(newModel => {
                    // The stored list is replaced only after this stream completes, so the
                    // comparison always sees the versions from before this sync.
                    var oldModel = languageService.Read().FirstOrDefault(model => newModel.Id.Equals(model.Id));
                    if(oldModel == null || newModel.Version > oldModel.Version) 
                    {
                        // SingleAsync turns a response of zero or several items into an error,
                        // which ends the language section before its list and version are stored.
                        return restService.GetLanguageResourceDTO(newModel.Id).SingleAsync().Select(languageResourceDTO => {
                            // A resource whose version differs from the list entry is dropped
                            // without writing, yet still yields Unit.
                            if(newModel.Version == languageResourceDTO.Version) {
                                var filename = string.Format(Configuration.LanguageResourceKey, newModel.Id);
                                fileService.WriteFile(filename, languageResourceDTO.ToString());
                                // Only the selected language fills the resource store; the other
                                // languages stay as files.
                                if(newModel.Id.Equals(preferencesService.GetSelectedLanguagePref())) {
                                    SaveResources(languageResourceDTO.Resources);
                                }
                            }
                            return Unit.Default;
                        });
                    }
                    return Observable.Return(Unit.Default);
                });
        }

        /// <summary>
        /// Unlike countries and languages, media has no per-item version check: a newer index
        /// version replaces the list and downloads every image again.
        /// </summary>
        private IObservable<Unit> CheckAndLoadMedia(Models.Configs.IndexModel indexModel, double version) 
        {
            return Observable.Defer(() => {
                if(indexModel.Version > version) 
                {
                    return restService.GetMediaDTO()
                        .SelectMany(mediaDTO => {
                            // The media list and its version are written as soon as the media
                            // response arrives, ahead of the image downloads that follow.
                            var media = mediaDTO.Media;
                            SaveMedia(media);
                            indexService.Create(indexModel);
                            // Returning the list flattens it, so each media entry becomes one
                            // element for the factory and download steps below.
                            return media;
                        })
                        .Select(MediaViewItemFactory.Create)
                        .SelectMany(item => DownloadAndSave(item));
                }
                return Observable.Return(Unit.Default);
            });
        }

        /// <summary>
        /// All nine categories are replaced inside one Select and the version is recorded last, so
        /// an exception from any save stops before the version is stored.
        /// </summary>
        private IObservable<Unit> CheckAndLoadUnitConversion(Models.Configs.IndexModel indexModel, double version)
        {
            return Observable.Defer(() => {
                if(indexModel.Version > version) 
                {
                    return restService.GetUnitConverterDTO().Select(unitConverterDTO => {
                        SaveAngleCategory(unitConverterDTO.CategoryAngle);
                        SaveAreaCategory(unitConverterDTO.CategoryArea);
                        SaveLengthCategory(unitConverterDTO.CategoryLength);
                        SaveMassCategory(unitConverterDTO.CategoryMass);
                        SavePressureCategory(unitConverterDTO.CategoryPressure);
                        SaveSpeedCategory(unitConverterDTO.CategorySpeed);
                        SaveTemperatureCategory(unitConverterDTO.CategoryTemperature);
                        SaveVolumeCategory(unitConverterDTO.CategoryVolume);
                        SaveWaterHardnessCategory(unitConverterDTO.CategoryWaterHardness);
                        indexService.Create(indexModel);
                        return Unit.Default;
                    });
                }
                return Observable.Return(Unit.Default);
            });
        }

        private IObservable<Unit> CheckAndLoadControlElements(Models.Configs.IndexModel indexModel, double version) 
        {
            return Observable.Defer(() => {
                if(indexModel.Version > version) 
                {
                    // Here the version is recorded before the elements are saved, the reverse of
                    // the unit-conversion order.
                    return restService.GetControlElementsDTO().Select(controlElementsDTO => {
                        indexService.Create(indexModel);
                        return SaveControlElements(controlElementsDTO.ControlElements);
                    });
                }
                return Observable.Return(Unit.Default);
            });
        }

        /// <summary>
        /// The media item's id is the file name for its bytes; the stream yields whatever the file
        /// service's write emits.
        /// </summary>
        private IObservable<Unit> DownloadAndSave(MediaViewItem item) 
        {
            return restService.DownloadImage(item.Url)
                .SelectMany(bytes => fileService.WriteFile(item.Id, bytes));
        }

        /// <summary>
        /// Bundled data for the first start, loaded strictly in this order because Concat
        /// subscribes each loader only after the previous one completes. The index comes first, so
        /// later remote syncs compare against the bundled versions. The resources come last, and an
        /// error in any loader skips all later ones.
        /// </summary>
        public IObservable<Unit> SyncAllInitial() {
            return LoadIndexInitial()
                .Concat(LoadCountriesInitial())
                .Concat(LoadLanguagesInitial())
                .Concat(LoadMediaInitial())
                .Concat(LoadUnitConverterInitial())
                .Concat(LoadControlElementsInitial())
                .Concat(LoadImagesInitial())
                .Concat(LoadCountryResourceInitial())
                .Concat(LoadLanguageResourceInitial());
        }

        public IObservable<Unit> LoadIndexInitial() {
            // Replaces the whole stored index with the bundled one, which sets the baseline
            // versions for every section.
            return indexLoader.LoadIndexDTO().Select(indexDTO => SaveIndex(indexDTO.Indices));
        }

        private IObservable<Unit> LoadMediaInitial() {
            // Stores the bundled media list only; no image is downloaded here.
            return mediaLoader.LoadMediaDTO().Select(mediaDTO => SaveMedia(mediaDTO.Media));
        }

        private IObservable<Unit> LoadLanguagesInitial() {
            return languageLoader.LoadLanguagesDTO().Select(languagesDTO => SaveLanguages(languagesDTO.Languages));
        }

        private IObservable<Unit> LoadCountriesInitial() {
            return countriesLoader.LoadCountriesDTO().Select(countriesDTO => SaveCountries(countriesDTO.Countries));
        }

        private IObservable<Unit> LoadLanguageResourceInitial() {
            // Unlike the remote path, no file is written and no selected-language check is made:
            // the bundled resource fills the resource store directly.
            return languageResourceLoader.LoadLanguageResourceDTO().Select(languageResourceDTO => SaveResources(languageResourceDTO.Resources));
        }

        private IObservable<Unit> LoadCountryResourceInitial() {
            // The bundled country resource fills all five country stores directly, with no version
            // comparison and no file written.
            return countryResourceLoader.LoadCountryResourceDTO().Select(countryResourceDTO => {
                SaveHome(countryResourceDTO.Homes);
                SaveTools(countryResourceDTO.Tools);
                SaveConfigurators(countryResourceDTO.Configurators);
                SaveWebsites(countryResourceDTO.Websites);
                SaveLegend(countryResourceDTO.Legend);
                return Unit.Default;
            });
        }

        /// <summary>
        /// Runs the same nine category saves as the remote path but records no version; the bundled
        /// index written earlier supplies it.
        /// </summary>
        private IObservable<Unit> LoadUnitConverterInitial() {
            return unitConverterLoader.LoadUnitConverterDTO().Select(unitConverterDTO => {
                SaveAngleCategory(unitConverterDTO.CategoryAngle);
                SaveAreaCategory(unitConverterDTO.CategoryArea);
                SaveLengthCategory(unitConverterDTO.CategoryLength);
                SaveMassCategory(unitConverterDTO.CategoryMass);
                SavePressureCategory(unitConverterDTO.CategoryPressure);
                SaveSpeedCategory(unitConverterDTO.CategorySpeed);
                SaveTemperatureCategory(unitConverterDTO.CategoryTemperature);
                SaveVolumeCategory(unitConverterDTO.CategoryVolume);
                SaveWaterHardnessCategory(unitConverterDTO.CategoryWaterHardness);
                return Unit.Default;
            });
        }

        private IObservable<Unit> LoadControlElementsInitial() {
            // Replaces the control element store with the bundled list.
            return controlElementsLoader.LoadControlElementsDTO().Select(controlElementsDTO => SaveControlElements(controlElementsDTO.ControlElements));
        }

        private IObservable<Unit> LoadImagesInitial() {
            // Passes the loader's stream through unchanged, so its emissions and completion decide
            // when the country resource step starts.
            return initImageLoader.LoadInitImage();
        }

        /// <summary>
        /// Clear then Create replaces the whole table, so between the two calls the store is empty.
        /// Every Save helper follows this pattern and returns Unit so that it can serve as a Select
        /// result.
        /// </summary>
        private Unit SaveIndex(List<IndexModel> indices) 
        {
            indexService.Clear();
            indexService.Create(indices);
            return Unit.Default;
        }

        /// <summary>
        /// Used by both the initial load and the remote media section, which calls it before any
        /// image is fetched.
        /// </summary>
        private Unit SaveMedia(List<MediaModel> media)
        {
            mediaService.Clear();
            mediaService.Create(media);
            return Unit.Default;
        }

        /// <summary>
        /// Called from the remote path only after every changed language resource was handled.
        /// </summary>
        private Unit SaveLanguages(List<LanguageModel> languages)
        {
            languageService.Clear();
            languageService.Create(languages);
            return Unit.Default;
        }

        /// <summary>
        /// Called from the remote path only after every changed country resource was handled.
        /// </summary>
        private Unit SaveCountries(List<CountryModel> countries)
        {
            countryService.Clear();
            countryService.Create(countries);
            return Unit.Default;
        }

        /// <summary>
        /// Fed only by the selected language's resource or by the bundled resource.
        /// </summary>
        private Unit SaveResources(List<ResourceModel> resources)
        {
            resourceService.Clear();
            resourceService.Create(resources);
            return Unit.Default;
        }

        /// <summary>
        /// Fed only by the selected country's resource or by the bundled resource, like the tool,
        /// home, website and legend helpers below.
        /// </summary>
        private Unit SaveConfigurators(List<ConfiguratorModel> configurators)
        {
            configuratorService.Clear();
            configuratorService.Create(configurators);
            return Unit.Default;
        }

        private Unit SaveTools(List<ToolModel> tools)
        {
            toolService.Clear();
            toolService.Create(tools);
            return Unit.Default;
        }

        private Unit SaveHome(List<HomeModel> homes)
        {
            homeService.Clear();
            homeService.Create(homes);
            return Unit.Default;
        }

        private Unit SaveWebsites(List<WebsiteModel> websites)
        {
            websiteService.Clear();
            websiteService.Create(websites);
            return Unit.Default;
        }

        private Unit SaveLegend(List<LegendModel> legend)
        {
            legendService.Clear();
            legendService.Create(legend);
            return Unit.Default;
        }

        /// <summary>
        /// Each category store receives a single model, so Clear removes the previous one before
        /// the new model is created.
        /// </summary>
        private Unit SaveAngleCategory(Models.UnitConverter.Category.CategoryAngleModel categoryAngleModel) {
            categoryAngleService.Clear();
            categoryAngleService.Create(categoryAngleModel);
            return Unit.Default;
        }

        private Unit SaveAreaCategory(Models.UnitConverter.Category.CategoryAreaModel categoryAreaModel) {
            categoryAreaService.Clear();
            categoryAreaService.Create(categoryAreaModel);
            return Unit.Default;
        }

        private Unit SaveLengthCategory(Models.UnitConverter.Category.CategoryLengthModel categoryLengthModel) {
            categoryLengthService.Clear();
            categoryLengthService.Create(categoryLengthModel);
            return Unit.Default;
        }

        private Unit SaveMassCategory(Models.UnitConverter.Category.CategoryMassModel categoryMassModel) {
            categoryMassService.Clear();
            categoryMassService.Create(categoryMassModel);
            return Unit.Default;
        }

        private Unit SavePressureCategory(Models.UnitConverter.Category.CategoryPressureModel categoryPressureModel) {
            categoryPressureService.Clear();
            categoryPressureService.Create(categoryPressureModel);
            return Unit.Default;
        }

        private Unit SaveSpeedCategory(Models.UnitConverter.Category.CategorySpeedModel categorySpeedModel) {
            categorySpeedService.Clear();
            categorySpeedService.Create(categorySpeedModel);
            return Unit.Default;
        }

        private Unit SaveTemperatureCategory(Models.UnitConverter.Category.CategoryTemperatureModel categoryTemperatureModel) {
            categoryTemperatureService.Clear();
            categoryTemperatureService.Create(categoryTemperatureModel);
            return Unit.Default;
        }

        private Unit SaveVolumeCategory(Models.UnitConverter.Category.CategoryVolumeModel categoryVolumeModel) {
            categoryVolumeService.Clear();
            categoryVolumeService.Create(categoryVolumeModel);
            return Unit.Default;
        }

        private Unit SaveWaterHardnessCategory(Models.UnitConverter.Category.CategoryWaterHardnessModel categoryWaterHardnessModel) {
            categoryWaterHardnessService.Clear();
            categoryWaterHardnessService.Create(categoryWaterHardnessModel);
            return Unit.Default;
        }

        /// <summary>
        /// Called from CheckAndLoadControlElements after the version has already been recorded, and
        /// from the initial load.
        /// </summary>
        private Unit SaveControlElements(List<ControlElementModel> controlElements)
        {
            controlElementService.Clear();
            controlElementService.Create(controlElements);
            return Unit.Default;
        }
    }
}
