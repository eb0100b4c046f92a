/*
 * Realm row for one volume unit, read from the unit conversion JSON through its snake_case keys.
 */
namespace MelvaDex.Core.Models.UnitConverter.Unit
{
    using Newtonsoft.Json;

    using Realms;

    [Preserve(AllMembers = true)]
    public class VolumeModel : RealmObject
    {
        public VolumeModel()
        {
        }

        /// <summary>
        /// Primary key, so each resource_id is stored at most once.
        /// </summary>
        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("is_base")]
        public bool IsBase { get; set; }
    }
}
