/*
 * Speed category stored in Realm, keyed by its JSON resource_id, and holding its speed units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategorySpeedModel : RealmObject
    {
        public CategorySpeedModel()
        {
        }

        /// <summary>
        /// Maps the JSON key resource_id here; Speeds has no attribute, so it binds by its property
        /// name.
        /// </summary>
        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        public IList<SpeedModel> Speeds { get; }
    }
}
