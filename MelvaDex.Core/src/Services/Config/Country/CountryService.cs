/*
 * Answers questions about stored countries, such as their languages, name and version, and streams
 * them as list items. Every lookup by id goes through GetItem, which returns the first country
 * with a matching Id, or null if none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using MvvmCross.Plugin.Messenger;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.Services.Messages;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Country
{
    public class CountryService : DatabaseService<CountryModel>, ICountryService
    {
        /// <summary>
        /// An unknown id makes GetItem return null, so this throws NullReferenceException instead
        /// of returning an empty list.
        /// </summary>
        public IList<String> GetAvailableLanguagesById(string id)
        {
            return GetItem(id).AvailableLanguages.Select(item => item.Id).ToList();
        }

        /// <summary>
        /// Unlike the other lookups, this checks for a missing country and returns false in that
        /// case. Language ids are compared with ordinal, case-sensitive string equality.
        /// </summary>
        public bool CountryExistsWithLanguage(string countryId, string languageId)
        {
            CountryModel item = this.GetItem(countryId);
            
            if (item != null)
            {
                foreach (AvailableLanguagesModel l in item.AvailableLanguages)
                {
                    if (l.Id.Equals(languageId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// An unknown id throws NullReferenceException here, as it does in GetVersionById below.
        /// </summary>
        public String GetTitleById(string id)
        {
            return GetItem(id).Name;
        }

        public double GetVersionById(string id)
        {
            return GetItem(id).Version;
        }

        /// <summary>
        /// Defer waits until subscription to run the query, so each subscriber reads the current
        /// stored countries rather than a snapshot taken when ReadAll was called.
        /// </summary>
        public IObservable<CountryViewItem> ReadAll()
        {
            return Observable.Defer(() =>
                Read().Select(CountryViewItemFactory.Create).ToObservable());
        }

        private CountryModel GetItem(string id)
        {
            return GetInstance().All<CountryModel>().FirstOrDefault(item => item.Id == id);
        }
    }
}
