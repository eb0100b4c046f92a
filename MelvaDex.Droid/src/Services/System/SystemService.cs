/*
 * Returns the language and country codes of the locale in the system resources' configuration; the
 * country may be empty when the locale has none.
 */
using Android.Content.Res;
using MelvaDex.Core.Services.System;

namespace MelvaDex.Droid.Services.System
{
    public class SystemService : ISystemService
    {
        public string SystemLanguage()
        {
            return Resources.System.Configuration.Locale.Language;
        }
        
       public string SystemCountry()
        {
            return Resources.System.Configuration.Locale.Country;
        }
    }
}
