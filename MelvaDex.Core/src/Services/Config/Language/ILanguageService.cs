/*
 * GetAvailableLanguages turns a list of language ids, such as one from
 * ICountryService.GetAvailableLanguagesById, into LanguageViewItem values; GetTitleById returns a
 * single title.
 */
using System;
using System.Collections.Generic;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Language
{
    public interface ILanguageService : IDatabaseService<LanguageModel>
    {
        IObservable<LanguageViewItem> GetAvailableLanguages(IList<string> availableLanguages);

        string GetTitleById(string id);
    }
}
