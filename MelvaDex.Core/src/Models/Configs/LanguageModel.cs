/*
 * Realm object keyed by a unique Id, holding a language Name and a double Version.
 */
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class LanguageModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public double Version { get; set; }
    }
}
