/*
 * Lets the user pick a country from a list and stores the choice in preferences. Setup calls
 * LoadUI, which sets the title text and appends each country streamed by the country service to
 * Countries. Choosing a different country saves it and informs the country-language service. If
 * the saved language is not offered by that country, the language preference switches to the first
 * one that is, and the screen then closes.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Configurator;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Home;
using MelvaDex.Core.Services.Config.Language;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Config.Tool;
using MelvaDex.Core.Services.CountryLanguage;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;
using System.Linq;
namespace MelvaDex.Core.ViewModels.Menu.Settings
{
    /// <summary>
    /// Picker Settings to define which country is used
    /// </summary>
    public class CountriesViewModel : DorrerioBaseViewModel
    {
        private readonly IResourceService resourceService;
        private readonly ICountryService countryService;
        private readonly IPreferencesService preferencesService;
        private readonly ILanguageService languageService;
        private readonly ICountryLanguageService countryLanguageService;

        /// <summary>
        /// Starts as an empty collection so LoadUI can add items straight away, before anything
        /// assigns the property.
        /// </summary>
        private MvxObservableCollection<CountryViewItem> countries = new MvxObservableCollection<CountryViewItem>();

        public MvxObservableCollection<CountryViewItem> Countries
        {
            get => countries;
            set
            {
                countries = value;
                RaisePropertyChanged(() => Countries);
            }
        }

        public ICommand ItemSelectedCommand => new MvxCommand<CountryViewItem>(ChangeCountry);

        public CountriesViewModel(IResourceService resourceService, ICountryService countryService, ILanguageService languageService, IPreferencesService preferencesService, ICountryLanguageService countryLanguageService, IHomeService homeService, IToolService toolService, IConfiguratorService configuratorService)
        {
            this.resourceService = resourceService;
            this.countryService = countryService;
            this.languageService = languageService;
            this.preferencesService = preferencesService;
            this.countryLanguageService = countryLanguageService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        /// <summary>
        /// A null item does nothing and leaves the screen open; selecting the country already saved
        /// skips all preference changes but still closes the screen.
        /// </summary>
        private void ChangeCountry(CountryViewItem item)
        {
            if (item != null)
            {
                var countryId = item.Id;

                if (!preferencesService.GetSelectedCountryPref().Equals(countryId))
                {
                    preferencesService.SetSelectedCountryPref(countryId);

                    countryLanguageService.ChangeCountry(countryId);

                    var selectedLanguage = preferencesService.GetSelectedLanguagePref();
                    var availableLanguages = countryService.GetAvailableLanguagesById(countryId);

                    System.Diagnostics.Debug.WriteLine("availableLanguages: " + availableLanguages);

                    // Example: the saved language is "de" and the new country offers "fr" and
                    // "it"; "de" is not among them, so the language preference becomes "fr". If
                    // the country offers no languages, FirstOrDefault yields the element type's
                    // default value.
                    if (!availableLanguages.Any(itemId => itemId == selectedLanguage))
                    {
                        preferencesService.SetSelectedLanguagePref(availableLanguages.FirstOrDefault());
                    }
                }
                Close();
            }
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("countries");

            // Countries.Add is bound to the collection instance present when the subscription is
            // made; nothing clears the collection first, so a second LoadUI call appends the
            // countries again.
            countryService.ReadAll()
                .Subscribe(Countries.Add);
        }
    }
}
