/*
 * Builds a configurator menu item from a title, an icon id and the action to run when it is
 * chosen.
 */
using MvvmCross.ViewModels;
using MelvaDex.Core.Models.Configs;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class ConfiguratorViewItemFactory
    {
        public static ConfiguratorViewItem Create(string title, string iconId, System.Action navigationAction)
        {
            return new ConfiguratorViewItem
            {
                Title = title,
                IconId = iconId,
                NavigationAction = navigationAction
            };
        }
    }
}
