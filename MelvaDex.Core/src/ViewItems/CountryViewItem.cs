/*
 * Country id and display title used as one selectable list entry.
 */
namespace MelvaDex.Core.ViewItems
{
    public class CountryViewItem
    {
        public string Id { get; set; }

        public string Title { get; set; }
    }
}
