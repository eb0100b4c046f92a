/*
 * Base for screens whose texts depend on the chosen country and language. Each time the view is
 * about to appear, it compares the device's pair with the stored selection. When the user follows
 * system settings and the two differ, it stores and applies the device pair, then calls the
 * subclass's LoadUI to refresh the texts.
 */
using MvvmCross;
using MelvaDex.Core.Services.CountryLanguage;
using MelvaDex.Core.Services.Preferences;
using MelvaDex.Core.Services.System;

namespace MelvaDex.Core.ViewModels.Base
{
    // DorrerioBaseViewModel
    public abstract class DorrerioBaseViewModel : BaseViewModel
    {
        // UI
        public abstract void LoadUI();

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            var system = Mvx.IoCProvider.Resolve<ISystemService>();
            var preferences = Mvx.IoCProvider.Resolve<IPreferencesService>();
            var countryLanguage = Mvx.IoCProvider.Resolve<ICountryLanguageService>();

            var country = system.SystemCountry();
            var language = system.SystemLanguage();

            // Only a pair the country-language service supports can be applied; for any other pair
            // the follow-system option is switched off instead.
            if (countryLanguage.CountryLanguageExists(country, language))
            {
                var selectedCountry = preferences.GetSelectedCountryPref();
                var selectedLanguage = preferences.GetSelectedLanguagePref();

                // Language Combinations That Exist In The System
                if (preferences.GetUseSystemSettingsPref() && (!selectedCountry.Equals(country) || !selectedLanguage.Equals(language)))
                {
                    // Both preferences and the service are updated before LoadUI, so the refreshed
                    // texts come from the new pair.
                    preferences.SetSelectedCountryPref(country);
                    preferences.SetSelectedLanguagePref(language);

                    countryLanguage.ChangeCountry(country);
                    countryLanguage.ChangeLanguage(language);

                    LoadUI();
                }
            }
            else
            {
                preferences.SetUseSystemSettingsPref(false);
                // Language Combinations That Do Not Exist In The System
            }
        }
    }
}
