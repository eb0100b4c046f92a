/*
 * Pressure category stored in Realm, keyed by its JSON resource_id, and holding its pressure
 * units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategoryPressureModel : RealmObject
    {
        public CategoryPressureModel()
        {
        }

        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        /// <summary>
        /// Realm supplies this list, so units are added to the returned instance, not assigned.
        /// </summary>
        public IList<PressureModel> Pressures { get; }
    }
}
