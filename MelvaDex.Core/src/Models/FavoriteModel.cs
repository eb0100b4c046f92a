/*
 * Realm record of a bookmarked page, keyed by Id; IFavoriteService also checks and deletes entries
 * by Url.
 */
using System;
using Realms;

namespace MelvaDex.Core.Models
{
    public class FavoriteModel : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Url { get; set; }
        public DateTimeOffset TimeStamp { get; set; }
    }
}
