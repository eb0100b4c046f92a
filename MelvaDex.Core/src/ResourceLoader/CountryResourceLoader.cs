using System;
using System.Reactive.Linq;
using MvvmCross;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.ResourceLoader
{
    public class CountryResourceLoader
    {
        /// <summary>
        /// Emits the bundled file of the selected country (GB when that one is not bundled) and
        /// stores every bundled country file for offline country changes.
        /// </summary>
        public IObservable<CountryResourceDTO> LoadCountryResourceDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.ReadSelected<CountryResourceDTO>(
                Configuration.CountryResourcePath,
                Configuration.CountryResourceKey,
                Mvx.IoCProvider.Resolve<IPreferencesService>().GetSelectedCountryPref(),
                "GB")));
        }
    }
}
