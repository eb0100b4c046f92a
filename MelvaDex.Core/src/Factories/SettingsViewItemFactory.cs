/*
 * Builds a settings entry from a title and the action to run when it is chosen.
 */
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class SettingsViewItemFactory
    {
        public static SettingsViewItem Create(string title, System.Action action)
        {
            return new SettingsViewItem
            {
                Title = title,
                Action = action
            };
        }
    }
}
