/*
 * Menu row with a title, an icon id and an action to invoke.
 */
using System;

namespace MelvaDex.Core.ViewItems
{
    public class MenuViewItem
    {
        public string Title { get; set; }

        public string IconId { get; set; }

        public Action NavigationAction { get; set; }
    }
}
