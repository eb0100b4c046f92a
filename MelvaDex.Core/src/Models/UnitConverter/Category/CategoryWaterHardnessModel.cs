/*
 * Water hardness category stored in Realm, keyed by its JSON resource_id, and holding its hardness
 * units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    [Preserve(AllMembers = true)]
    public class CategoryWaterHardnessModel : RealmObject
    {
        public CategoryWaterHardnessModel()
        {
        }

        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        /// <summary>
        /// The explicit JSON name is needed because water_hardnesses has an underscore that the
        /// property name WaterHardnesses lacks.
        /// </summary>
        [JsonProperty("water_hardnesses")]
        public IList<WaterHardnessModel> WaterHardnesses { get; }
    }
}
