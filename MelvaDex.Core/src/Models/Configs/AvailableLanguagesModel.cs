/*
 * Stores one language Id in Realm; without a primary key, duplicate Ids are allowed.
 */
namespace MelvaDex.Core.Models.Configs
{
    using Realms;

    [Preserve(AllMembers = true)]
    public class AvailableLanguagesModel : RealmObject
    {
        public AvailableLanguagesModel()
        {
        }

        public string Id { get; set; }
    }
}
