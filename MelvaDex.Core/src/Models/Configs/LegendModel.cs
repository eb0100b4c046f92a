/*
 * Realm-persisted legend entry with a Color string; ResourceId and MediaId are plain strings, not
 * Realm links, read from snake_case JSON keys.
 */
using Newtonsoft.Json;
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class LegendModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Color { get; set; }
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }
        [JsonProperty("media_id")]
        public string MediaId { get; set; }
    }
}
