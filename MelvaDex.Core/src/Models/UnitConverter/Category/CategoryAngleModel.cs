/*
 * Angle category stored in Realm, keyed by its JSON resource_id, and holding its angle units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategoryAngleModel : RealmObject
    {
        public CategoryAngleModel()
        {
        }

        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        /// <summary>
        /// There is no setter because Realm supplies the list, so units are added to it, not
        /// assigned.
        /// </summary>
        public IList<AngleModel> Angles { get; }
    }
}
