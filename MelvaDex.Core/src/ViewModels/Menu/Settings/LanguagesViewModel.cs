/*
 * Lets the user pick a language from those offered by the currently saved country. LoadUI reads
 * the saved country, asks the country service for its language ids, and lets the language service
 * turn them into items that are appended to Languages. Choosing a different language saves it and
 * informs the country-language service before the screen closes. Unlike the country picker, no
 * other preference is touched.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Language;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.CountryLanguage;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.ViewItems;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Menu.Settings
{
    /// <summary>
    /// Picker Settings to define which language of available country is used
    /// </summary>
    public class LanguagesViewModel : DorrerioBaseViewModel
    {
        private readonly IResourceService resourceService;
        private readonly ILanguageService languageService;
        private readonly IPreferencesService preferencesService;
        private readonly ICountryService countryService;
        private readonly ICountryLanguageService countryLanguageService;

        private MvxObservableCollection<LanguageViewItem> languages = new MvxObservableCollection<LanguageViewItem>();

        public MvxObservableCollection<LanguageViewItem> Languages
        {
            get => languages;
            set
            {
                languages = value;
                RaisePropertyChanged(() => Languages);
            }
        }

        public ICommand ItemSelectedCommand => new MvxCommand<LanguageViewItem>(ChangeLanguage);


        public LanguagesViewModel(IResourceService resourceService, ICountryService countryService, ILanguageService languageService, IPreferencesService preferencesService, ICountryLanguageService countryLanguageService)
        {
            this.resourceService = resourceService;
            this.languageService = languageService;
            this.countryService = countryService;
            this.preferencesService = preferencesService;
            this.countryLanguageService = countryLanguageService;
        }

        public override void Setup()
        {
            base.Setup();
            LoadUI();
        }

        /// <summary>
        /// A null item does nothing; picking the language already saved skips the save and the
        /// service call but still closes the screen.
        /// </summary>
        private void ChangeLanguage(LanguageViewItem item)
        {
            if (item != null)
            {
                var languageCode = item.Id;
                if (!preferencesService.GetSelectedLanguagePref().Equals(languageCode))
                {
                    preferencesService.SetSelectedLanguagePref(languageCode);

                    countryLanguageService.ChangeLanguage(languageCode);
                }

                Close();
            }
        }

        public override void LoadUI()
        {
            Title = resourceService.GetText("languages");

            // The list reflects the country saved at load time; a later country change does not
            // refresh it, since items are only ever added here.
            var selectedCountryId = preferencesService.GetSelectedCountryPref();
            var availableLanguages = countryService.GetAvailableLanguagesById(selectedCountryId);

            // The discard only drops the subscription handle; items keep arriving in the Languages
            // instance that was held when the subscription was made.
            _ = languageService.GetAvailableLanguages(availableLanguages)
                .Subscribe(Languages.Add);
        }
    }
}
