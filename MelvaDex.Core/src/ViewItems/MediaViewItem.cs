/*
 * Media id paired with its URL in one view item.
 */
namespace MelvaDex.Core.ViewItems
{
    public class MediaViewItem
    {
        public string Id { get; set; }

        public string Url { get; set; }
    }
}
