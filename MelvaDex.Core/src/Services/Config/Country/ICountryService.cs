/*
 * Country lookups over CountryModel records: the language ids a country offers, whether a country
 * and language pair exists, display titles, and an observable of CountryViewItem values.
 */
using System;
using System.Collections.Generic;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Country
{
    public interface ICountryService : IDatabaseService<CountryModel>
    {
        IList<string> GetAvailableLanguagesById(string id);

        bool CountryExistsWithLanguage(string countryId, string languageId);

        string GetTitleById(string id);

        IObservable<CountryViewItem> ReadAll();
    }
}
