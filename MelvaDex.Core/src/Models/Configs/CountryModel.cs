/*
 * Realm-persisted country record, loaded from JSON, holding a name, a numeric version and a list
 * of languages.
 */
using Newtonsoft.Json;
using Realms;
using System.Collections.Generic;

namespace MelvaDex.Core.Models.Configs
{
    public class CountryModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public double Version { get; set; }
        /// <summary>
        /// Get-only, as Realm requires for list properties; JSON key available_languages.
        /// </summary>
        [JsonProperty("available_languages")]
        public IList<AvailableLanguagesModel> AvailableLanguages { get; }
    }
}
