/*
 * Language id and display title for one selectable list entry.
 */
namespace MelvaDex.Core.ViewItems
{
    public class LanguageViewItem
    {
        public string Id { get; set; }

        public string Title { get; set; }
    }
}
