/*
 * Realm object pairing a unique string Id with one numeric Value.
 */
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class ControlElementModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public double Value { get; set; }
    }
}
