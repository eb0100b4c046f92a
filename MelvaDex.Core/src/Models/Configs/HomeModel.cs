/*
 * Realm-persisted record mapped from snake_case JSON keys; it carries the same fields as
 * ConfiguratorModel plus a BadgeId.
 */
using Newtonsoft.Json;
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class HomeModel : RealmObject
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
        [JsonProperty("badge_id")]
        public string BadgeId { get; set; }
        /// <summary>
        /// An int, so it stays 0 when the JSON omits it.
        /// </summary>
        public int Index { get; set; }
    }
}
