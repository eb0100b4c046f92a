/*
 * Legend row: an id, a color string, a text and the media id that names its image.
 */
namespace MelvaDex.Core.ViewItems
{
    public class LegendViewItem
    {
        public string Id { get; set; }

        public string Color { get; set; }

        public string Text { get; set; }

        public string MediaId { get; set; }
    }
}
