/*
 * One icon of a scan result: its id and colour.
 */
namespace MelvaDex.Core.ViewItems
{
    public class ScanResultIconViewItem
    {
        public string IconId { get; set; }

        public string Color { get; set; }
    }
}
