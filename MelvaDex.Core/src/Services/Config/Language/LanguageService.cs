/*
 * Serves the stored language entries as view items and answers lookups by language id against the
 * Realm database. Every read opens a fresh Realm instance, either through the base class's Read or
 * through a direct query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using MelvaDex.Core.Factories;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.Services.Database;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Services.Config.Language
{
    public class LanguageService : DatabaseService<LanguageModel>, ILanguageService
    {
        public IObservable<LanguageViewItem> ReadAll()
        {
            // Defer postpones the database read until subscription, so each subscriber gets the
            // rows stored at that moment.
            return Observable.Defer(() => Read().Select(LanguageViewItemFactory.Create).ToObservable());
        }

        public IObservable<LanguageViewItem> GetAvailableLanguages(IList<string> availableLanguages)
        {
            // Unlike ReadAll, the query and filter run here, at call time, and only the mapping to
            // view items waits for subscription. Filtering happens in memory after ToList, and an
            // empty availableLanguages list yields no items.
            var availableModels = GetInstance().All<LanguageModel>().ToList().Where(model => availableLanguages.Contains(model.Id)).ToList();
            return Observable.Defer(() => availableModels.Select(LanguageViewItemFactory.Create).ToObservable());
        }
        
        private bool LanguageModelAvailable(IList<string> availableLanguages, LanguageModel languageModel)
        {
            return availableLanguages.Any(itemId => itemId == languageModel.Id);
        }

        public bool LanguageExists(string id)
        {
            return GetItem(id) != null;
        }
        
        public string GetTitleById(string id)
        {
            return GetItem(id).Name;
        }

        public double GetVersionById(string id)
        {
            return GetItem(id).Version;
        }

        /// <summary>
        /// Returns null when no id matches. GetTitleById and GetVersionById then throw, while
        /// LanguageExists turns that null into false.
        /// </summary>
        private LanguageModel GetItem(string id)
        {
            return GetInstance().All<LanguageModel>().FirstOrDefault(item => item.Id == id);
        }
    }
}
