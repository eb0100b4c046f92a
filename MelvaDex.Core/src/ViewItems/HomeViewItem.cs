/*
 * Home entry with a title, icon and badge ids, and an action for navigation.
 */
using System;

namespace MelvaDex.Core.ViewItems
{
    public class HomeViewItem
    {
        public string Title { get; set; }

        public string IconId { get; set; }

        public string BadgeId { get; set; }

        public Action NavigationAction { get; set; }
    }
}
