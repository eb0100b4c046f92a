/*
 * A Realm-persisted tool entry keyed by Id; JsonProperty maps the snake_case JSON keys, while Url
 * and Index bind under their own property names.
 */
using Newtonsoft.Json;
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class ToolModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "resource_id")]
        public string ResourceId { get; set; }

        [JsonProperty(PropertyName = "url_resource_id")]
        public string UrlResourceId { get; set; }

        public string Url { get; set; }

        [JsonProperty(PropertyName = "media_id")]
        public string MediaId { get; set; }

        public int Index { get; set; }
    }
}
