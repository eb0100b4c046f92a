/*
 * Builds a menu entry from a title, an icon id and the navigation action to run when it is
 * selected.
 */
using System;
using MvvmCross.ViewModels;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    public static class MenuViewItemFactory
    {
        public static MenuViewItem Create(string title, string iconId, System.Action navigationAction)
        {
            return new MenuViewItem
            {
                Title = title,
                IconId = iconId,
                NavigationAction = navigationAction
            };
        }
    }
}
