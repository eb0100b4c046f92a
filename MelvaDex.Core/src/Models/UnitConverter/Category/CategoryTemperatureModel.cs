/*
 * Temperature category stored in Realm, keyed by its JSON resource_id, and holding its temperature
 * units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategoryTemperatureModel : RealmObject
    {
        public CategoryTemperatureModel()
        {
        }

        /// <summary>
        /// As the Realm primary key, resource_id must be unique among the stored temperature
        /// categories.
        /// </summary>
        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        public IList<TemperatureModel> Temperatures { get; }
    }
}
