/*
 * Realm-persisted record deserialized from JSON with Newtonsoft; snake_case keys map through
 * JsonProperty, and the Id primary key must be unique per stored object.
 */
using Newtonsoft.Json;
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class ConfiguratorModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }
        [JsonProperty("url_resource_id")]
        public string UrlResourceId { get; set; }
        public string Url { get; set; }
        [JsonProperty("media_id")]
        public string MediaId { get; set; }
        public int Index { get; set; }
    }
}
