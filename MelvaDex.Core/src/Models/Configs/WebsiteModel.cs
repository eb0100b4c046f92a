/*
 * A Realm-persisted website entry keyed by Id, with url_resource_id mapped from JSON and Url bound
 * by name.
 */
using Newtonsoft.Json;
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class WebsiteModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "url_resource_id")]
        public string UrlResourceId { get; set; }

        public string Url { get; set; }
    }
}
