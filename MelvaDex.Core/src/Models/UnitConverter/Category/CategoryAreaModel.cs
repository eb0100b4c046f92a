/*
 * Area category stored in Realm, keyed by its JSON resource_id, and holding its area units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategoryAreaModel : RealmObject
    {
        public CategoryAreaModel()
        {
        }

        /// <summary>
        /// As the Realm primary key, resource_id must be unique among the stored area categories.
        /// </summary>
        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        public IList<AreaModel> Areas { get; }
    }
}
