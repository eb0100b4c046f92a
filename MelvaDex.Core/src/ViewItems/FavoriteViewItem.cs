/*
 * Favorite row data that mirrors the FavoriteModel fields, plus a DeleteTitle text for the delete
 * action.
 */
namespace MelvaDex.Core.ViewItems
{
    public class FavoriteViewItem
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Url { get; set; }

        public string DeleteTitle { get; set; }
    }
}
