/*
 * Realm-persisted note keyed by Id, holding a title, content and a DateTimeOffset timestamp.
 */
using System;
using Realms;

namespace MelvaDex.Core.Models
{
    public class NoteModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public DateTimeOffset TimeStamp { get; set; }
    }
}
