/*
 * Realm object mapping a unique Id to a Text string.
 */
using Realms;

namespace MelvaDex.Core.Models.Configs
{
    public class ResourceModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Text { get; set; }
    }
}
