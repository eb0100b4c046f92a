/*
 * Legal entry title paired with the action it navigates by.
 */
using System;

namespace MelvaDex.Core.ViewItems
{
    public class LegalViewItem
    {
        public string Title { get; set; }

        public Action NavigationAction { get; set; }
    }
}
