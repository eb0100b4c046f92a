using System;
using System.Reactive.Linq;
using MvvmCross;
using MelvaDex.Core.DTOs;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.ResourceLoader
{
    public class LanguageResourceLoader
    {
        /// <summary>
        /// Emits the bundled file of the selected language (en when that one is not bundled) and
        /// stores every bundled language file for offline language changes.
        /// </summary>
        public IObservable<LanguageResourceDTO> LoadLanguageResourceDTO()
        {
            return Observable.Defer(() => Observable.Start(() => BundledResource.ReadSelected<LanguageResourceDTO>(
                Configuration.LanguageResourcePath,
                Configuration.LanguageResourceKey,
                Mvx.IoCProvider.Resolve<IPreferencesService>().GetSelectedLanguagePref(),
                "en")));
        }
    }
}
