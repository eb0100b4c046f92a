/*
 * Settings screen for country and language: it shows the current selection, opens the country and
 * language lists, and controls whether the device's own pair is followed. On each ViewAppeared it
 * decides whether the follow-system switch may be enabled, loads the flag through the
 * IsUsingSystemSettings setter, then shows the selected titles and texts. That setter recolours
 * the texts, stores the preference and, through SetSystemSettings, adopts the device pair when it
 * differs from the stored one. The service change and the UI refresh that follows it run on a pool
 * thread.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MelvaDex.Core.Parameter;
using MelvaDex.Core.Resources;
using MelvaDex.Core.Services.Config.Resource;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Language;
using MelvaDex.Core.Services.System;
using MelvaDex.Core.Services.CountryLanguage;
using MelvaDex.Core.ViewModels.Base;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.ViewModels.Menu.Settings
{
    // SettingsViewModel
    public class SettingsViewModel : DorrerioBaseViewModel
    {
        // Field
        private string textColor;
        /// <summary>
        /// This colour pair follows IsUsingSystemSettings and is set from its setter.
        /// </summary>
        public string TextColor { get => textColor; set { textColor = value; RaisePropertyChanged(() => TextColor); } }

        private string selectionTextColor;
        public string SelectionTextColor { get => selectionTextColor; set { selectionTextColor = value; RaisePropertyChanged(() => SelectionTextColor); } }

        private string currentCountry;
        public string CurrentCountry { get => currentCountry; set { currentCountry = value; RaisePropertyChanged(() => CurrentCountry); } }

        private string currentLanguage;
        public string CurrentLanguage { get => currentLanguage; set { currentLanguage = value; RaisePropertyChanged(() => CurrentLanguage); } }

        private bool isUsingSystemSettings;
        public bool IsUsingSystemSettings
        {
            get => isUsingSystemSettings;
            set
            {
                // Each assignment, even of an unchanged value, rewrites the preference and reruns
                // SetSystemSettings, so loading the flag in ViewAppeared can itself adopt the
                // device pair.
                isUsingSystemSettings = value;

                TextColor = isUsingSystemSettings ? Colors.C7 : Colors.White;
                SelectionTextColor = isUsingSystemSettings ? Colors.C7 : Colors.C13;

                preferencesService.SetUseSystemSettingsPref(isUsingSystemSettings);
                // SetSystemSettings reads the preference written just above, so these two lines
                // must stay in this order.
                SetSystemSettings();

                RaisePropertyChanged(() => IsUsingSystemSettings);
            }
        }

        private bool enableUsingSystemSettings;
        /// <summary>
        /// False when the device's pair is unsupported; ViewAppeared then also forces the
        /// follow-system preference off.
        /// </summary>
        public bool EnableUsingSystemSettings { get => enableUsingSystemSettings; set { enableUsingSystemSettings = value; RaisePropertyChanged(() => EnableUsingSystemSettings); } }

        private string countryLanguageHeader;
        public string CountryLanguageHeader { get => countryLanguageHeader; set { countryLanguageHeader = value; RaisePropertyChanged(() => CountryLanguageHeader); } }

        private string countryTitle;
        public string CountryTitle { get => countryTitle; set { countryTitle = value; RaisePropertyChanged(() => CountryTitle); } }

        private string languageTitle;
        public string LanguageTitle { get => languageTitle; set { languageTitle = value; RaisePropertyChanged(() => LanguageTitle); } }

        private string useDefaultSettings;
        public string UseDefaultSettings { get => useDefaultSettings; set { useDefaultSettings = value; RaisePropertyChanged(() => UseDefaultSettings); } }

        // Navigation
        public ICommand CountrySelected => new MvxCommand(() => { NavigateTo<CountriesViewModel>(); });
        /// <summary>
        /// Each read builds a new command; the base NavigateTo record ignores repeated taps on the
        /// same list until this screen appears again.
        /// </summary>
        public ICommand LanguageSelected => new MvxCommand(() => { NavigateTo<LanguagesViewModel>(); });

        // Service
        private readonly IResourceService resourceService;
        private readonly IPreferencesService preferencesService;
        private readonly ICountryService countryService;
        private readonly ILanguageService languageService;
        private readonly ISystemService systemService;
        private readonly ICountryLanguageService countryLanguageService;

        public SettingsViewModel(IResourceService resourceService, IPreferencesService preferencesService, ICountryService countryService,
                                 ILanguageService languageService, ISystemService systemService, ICountryLanguageService countryLanguageService)
        {
            this.resourceService = resourceService;
            this.preferencesService = preferencesService;
            this.countryService = countryService;
            this.languageService = languageService;
            this.systemService = systemService;
            this.countryLanguageService = countryLanguageService;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            var country = systemService.SystemCountry();
            var language = systemService.SystemLanguage();

            // Checked before the flag is read, so an unsupported device pair loads as false below.
            EnableUsingSystemSettings = countryLanguageService.CountryLanguageExists(country, language);
            if (!EnableUsingSystemSettings)
            {
                preferencesService.SetUseSystemSettingsPref(false);
            }
            // DorrerioBaseViewModel.ViewAppearing has already synced the selection before this
            // runs, so SetSystemSettings usually finds nothing to change here.
            IsUsingSystemSettings = preferencesService.GetUseSystemSettingsPref();

            // Runs after the flag is loaded, so the titles reflect any pair SetSystemSettings just
            // stored; the background switch repeats this call when it finishes.
            ShowSelectedCountryAndLanguage();
            LoadUI();
        }

        // Display Seleted Country And Language
        private void ShowSelectedCountryAndLanguage()
        {
            // The preferences hold ids, which the country and language services turn into display
            // titles.
            CurrentCountry = countryService.GetTitleById(preferencesService.GetSelectedCountryPref());
            CurrentLanguage = languageService.GetTitleById(preferencesService.GetSelectedLanguagePref());
        }

        // Set System Settings
        private void SetSystemSettings()
        {
            var systemCountry = systemService.SystemCountry();
            var systemLanguage = systemService.SystemLanguage();

            // Nothing happens when the user picked a pair by hand. For example, with the flag
            // true, a stored country A and a device country B, the device pair is stored and
            // applied.
            if (preferencesService.GetUseSystemSettingsPref())
            {
                var country = preferencesService.GetSelectedCountryPref();
                var language = preferencesService.GetSelectedLanguagePref();

                if (preferencesService.GetUseSystemSettingsPref() && (!country.Equals(systemCountry) || !language.Equals(systemLanguage)))
                {
                    preferencesService.SetSelectedCountryPref(systemCountry);
                    preferencesService.SetSelectedLanguagePref(systemLanguage);

                    // The service switch and the refresh run on the task pool, so their
                    // PropertyChanged events come off the calling thread after this method has
                    // returned.
                    Observable.Start(() =>
                    {
                        countryLanguageService.ChangeCountry(systemCountry);
                        countryLanguageService.ChangeLanguage(systemLanguage);

                        ShowSelectedCountryAndLanguage();
                        LoadUI();
                    }, TaskPoolScheduler.Default);
                }
            }
        }

        // Load UI
        public override void LoadUI()
        {
            // Every label is read again from the resource service, so calling this after a
            // language change refreshes all four.
            CountryLanguageHeader = resourceService.GetText("country_language");
            CountryTitle = resourceService.GetText("country");
            LanguageTitle = resourceService.GetText("language");
            UseDefaultSettings = resourceService.GetText("use_default_settings");
        }
    }
}
