namespace MelvaDex.Core.Models.UnitConverter.Unit
{
    using Newtonsoft.Json;

    using Realms;

    /// <summary>
    /// Value names the scale by its offset (0, 32 or 273.15) instead of a factor; see
    /// UnitConverter.ConvertTemperature.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TemperatureModel : RealmObject
    {
        public TemperatureModel()
        {
        }

        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("is_base")]
        public bool IsBase { get; set; }
    }
}
