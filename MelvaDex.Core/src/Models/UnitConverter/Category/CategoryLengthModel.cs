/*
 * Length category stored in Realm, keyed by its JSON resource_id, and holding its length units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategoryLengthModel : RealmObject
    {
        /// <summary>
        /// Realm creates instances through this public parameterless constructor.
        /// </summary>
        public CategoryLengthModel()
        {
        }

        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        public IList<LengthModel> Lengths { get; }
    }
}
