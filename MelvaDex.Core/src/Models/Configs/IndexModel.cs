/*
 * Realm object keyed by Id, holding a float Version where the other models use double.
 */
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class IndexModel : RealmObject
    {
        public float Version { get; set; }
        [PrimaryKey]
        public string Id { get; set; }
    }
}
