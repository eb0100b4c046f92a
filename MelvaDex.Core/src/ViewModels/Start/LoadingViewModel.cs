/*
 * Decides at startup whether the intro must run, adjusts the country and language settings, and
 * starts data sync before leaving the loading screen. When both the data-protection and attention
 * preferences are set, it syncs and goes to MainViewModel. Otherwise it records the system
 * language and country, runs the initial sync followed by the full sync, and goes to
 * WelcomeViewModel. Navigation happens on completion and on error alike, so a failed sync does not
 * hold the user here.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MvvmCross.Navigation;
using MelvaDex.Core.Services.CountryLanguage;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.Rest;
using MelvaDex.Core.Services.Sync;
using MelvaDex.Core.Services.System;
using MelvaDex.Core.ViewModels.Base;

namespace MelvaDex.Core.ViewModels.Start
{
    public class LoadingViewModel : BaseViewModel
    {
        private readonly ISyncService syncService;
        private readonly IRestService restService;
        private readonly ISystemService systemService;
        private readonly IPreferencesService preferencesService;
        private readonly ICountryLanguageService countryLanguageService;

        public LoadingViewModel(ISyncService syncService, IRestService restService, ISystemService systemService, IPreferencesService preferencesService, ICountryLanguageService countryLanguageService)
        {
            this.syncService = syncService;
            this.restService = restService;
            this.systemService = systemService;
            this.preferencesService = preferencesService;
            this.countryLanguageService = countryLanguageService;
        }

        public override void Setup()
        {
            base.Setup();

            var systemCountry = systemService.SystemCountry();
            var systemLanguage = systemService.SystemLanguage();
            var isDsgvoAccepted = preferencesService.GetDSGVOPref();
            var isAttentionAccepted = preferencesService.GetAttentionPref();

            // Both preferences must be true; if either was never accepted, the first-run branch
            // runs and the intro is shown again.
            if (isDsgvoAccepted && isAttentionAccepted)
            {
                // Applies only when following system settings and the service does not know the
                // system's country and language pair. In that case both the preferences and the
                // service fall back to GB and en.
                if (preferencesService.GetUseSystemSettingsPref() && !countryLanguageService.CountryLanguageExists(systemCountry, systemLanguage))
                {
                    SetDefaultLanguage();
                    countryLanguageService.ChangeCountry("GB");
                    countryLanguageService.ChangeLanguage("en");
                }

                syncService.SyncAll().Subscribe(
                    onNext: x => Console.WriteLine("NEXT SYNC ALL"),
                    onError: ex => {
                        Console.WriteLine("ERROR SYNC ALL");
                        NavigateTo<MainViewModel>();
                    },
                    onCompleted: () => {
                        Console.WriteLine("COMPLETE SYNC ALL");
                        NavigateTo<MainViewModel>();
                    }
                );
            }
            else
            {   
                preferencesService.SetSelectedLanguagePref(systemService.SystemLanguage());
                preferencesService.SetSelectedCountryPref(systemService.SystemCountry());
                preferencesService.SetUseSystemSettingsPref(true);

                // Concat subscribes to SyncAll only after SyncAllInitial completes. An error in
                // the initial sync ends the whole sequence, so SyncAll is skipped and onError
                // navigates.
                Observable.Concat(syncService.SyncAllInitial(), syncService.SyncAll()).Subscribe(
                    onNext: x => Console.WriteLine("NEXT SYNC ALL"),
                    onError: ex => {
                        Console.WriteLine("ERROR SYNC ALL");
                        NavigateTo<WelcomeViewModel>();
                    },
                    onCompleted: () => {
                        Console.WriteLine("COMPLETE SYNC ALL");
                        NavigateTo<WelcomeViewModel>();
                    }
                );
            }
        }

        /// <summary>
        /// Writes only the preferences; the caller switches the country-language service
        /// separately.
        /// </summary>
        private void SetDefaultLanguage()
        {
            preferencesService.SetSelectedCountryPref("GB");
            preferencesService.SetSelectedLanguagePref("en");
        }
    }
}
