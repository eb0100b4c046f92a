/*
 * Builds a legal-section list item from a title and the action to run when it is chosen.
 */
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class LegalViewItemFactory
    {
        public static LegalViewItem Create(string title, System.Action navigationAction)
        {
            return new LegalViewItem
            {
                Title = title,
                NavigationAction = navigationAction
            };
        }
    }
}
