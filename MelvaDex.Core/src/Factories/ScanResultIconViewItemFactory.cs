/*
 * Builds a scan-result icon from an icon id and a color string.
 */
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class ScanResultIconViewItemFactory
    {
        public static ScanResultIconViewItem Create(string iconId, string color)
        {
            return new ScanResultIconViewItem
            {
                IconId = iconId,
                Color = color
            };
        }
    }
}
