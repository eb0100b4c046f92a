/*
 * Looks up localized text by key in the resource table loaded from the selected language file. A
 * missing key is reported to App Center with the selected country and language and shown to the
 * user in a dialog. It is then replaced by a bracketed placeholder, so callers always get a string
 * back.
 */
using System;
using System.Collections.Generic;
using MelvaDex.Core.Custom;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Config.Country;
using MelvaDex.Core.Services.Config.Language;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.Dialog;
using MelvaDex.Core.Services.Preferences;

namespace MelvaDex.Core.Services.Config.Resource
{
    public class ResourceService : DatabaseService<ResourceModel>, IResourceService
    {
        private readonly IPreferencesService preferencesService;
        private readonly IDialogService dialogService;
        
        public ResourceService(IPreferencesService preferencesService, IDialogService dialogService)
        {
            this.preferencesService = preferencesService;
            this.dialogService = dialogService;
        }
        
        public string GetText(string key)
        {
            try
            {
                // Find returns null for an unknown key, so reading Text throws and sends control
                // to the handler below.
                return Read(key).Text;
            }
            catch (Exception e)
            {
                var selectedCountry = preferencesService.GetSelectedCountryPref();
                var selectedLanguage = preferencesService.GetSelectedLanguagePref();
                    
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e, new Dictionary<string, string>()
                {
                    {"Key", key}, 
                    {"country", selectedCountry},
                    {"language", selectedLanguage},
                });

                // The non-breaking space keeps "language" and its bracketed value together on one
                // line.
                var dialogBuilder = new DialogBuilder()
                {
                    Title = "Config-File Error",
                    Message = $"Config-File \"language-{selectedLanguage}\" does not contain ResourceId [{key}].\nPlease check your language files.\n\n" + $"Current settings:\n" + $"country [{selectedCountry}] language\u00A0[{selectedLanguage}]",
                    PositiveButtonText = "OK"
                };
                
                dialogService.ShowDialog(dialogBuilder);

                // For example, a missing key "flashlight_on" yields "[flashlight_on]", so the gap
                // stays visible in the UI. The dialog appears again on every lookup of a missing
                // key.
                return $"[{key}]";
            }
        }
    }
}
