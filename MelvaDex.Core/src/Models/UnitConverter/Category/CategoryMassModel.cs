/*
 * Mass category stored in Realm, keyed by its JSON resource_id, and holding its mass units.
 */
namespace MelvaDex.Core.Models.UnitConverter.Category
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    using Realms;

    using MelvaDex.Core.Models.UnitConverter.Unit;

    /// <summary>
    /// Keeps every member of this class from being removed by the linker.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class CategoryMassModel : RealmObject
    {
        public CategoryMassModel()
        {
        }

        [PrimaryKey]
        [JsonProperty("resource_id")]
        public string ResourceId { get; set; }

        public IList<MassModel> Masses { get; }
    }
}
