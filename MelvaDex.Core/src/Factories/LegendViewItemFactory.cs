/*
 * Builds a legend entry from an id, a color string, a label text and a media id, passed through
 * unchanged.
 */
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class LegendViewItemFactory
    {
        public static LegendViewItem Create(string id, string color, string text, string mediaId)
        {
            return new LegendViewItem
            {
                Id = id, 
                Color = color, 
                Text = text, 
                MediaId = mediaId
            };
        }
    }
}
