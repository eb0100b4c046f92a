/*
 * Builds media items from a stored media record or from a raw id and URL.
 */
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class MediaViewItemFactory
    {
        public static MediaViewItem Create(MediaModel media)
        {
            // Forwards the record's Id and Url, so both overloads produce identical items.
            return Create(media.Id, media.Url);
        }

        public static MediaViewItem Create(string id, string url)
        {
            return new MediaViewItem
            {
                Id = id, 
                Url = url
            };
        }
    }
}
