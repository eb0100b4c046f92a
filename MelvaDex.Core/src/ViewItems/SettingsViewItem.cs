/*
 * A settings row: a title paired with an Action delegate to invoke.
 */
using System;

namespace MelvaDex.Core.ViewItems
{
    public class SettingsViewItem
    {
        public string Title { get; set; }

        public Action Action { get; set; }
    }
}
