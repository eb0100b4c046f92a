/*
 * Realm object mapping a unique Id to a Url string.
 */
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class MediaModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
