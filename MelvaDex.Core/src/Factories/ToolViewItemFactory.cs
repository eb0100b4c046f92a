using System;
using MvvmCross.ViewModels;
using MelvaDex.Core.Resources;
using MelvaDex.Core.ViewItems;

namespace MelvaDex.Core.Factories
{
    /// <summary>
    /// Every tool gets the same fixed colours from the Colors resources, so tools cannot be styled
    /// one by one here.
    /// </summary>
    public static class ToolViewItemFactory
    {
        /// <summary>
        ///     Creates a tool view item with specified title, icon and action.
        /// </summary>
        /// <param name="title">The tool's name.</param>
        /// <param name="icon">The icon to display next to the title.</param>
        /// <param name="action">The action to perform when this tool is pressed/selected.</param>
        /// <returns>The newly created ToolViewItem.</returns>
        public static ToolViewItem Create(string title, string icon, System.Action action)
        {
            return new ToolViewItem
            {
                Title = title,
                IconId = icon,
                Action = action,
                TitleColor = Colors.White,
                TitleBackground = Colors.C5,
                IconColor = Colors.C5,
                IconBackground = Colors.C13,
            };
        }
    }
}
