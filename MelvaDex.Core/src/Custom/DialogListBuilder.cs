/*
 * Typed dialog settings whose InitValue is a list of items, plus a SelectedAction that takes one
 * item.
 */
using System.Collections.Generic;

namespace MelvaDex.Core.Custom
{
    public class DialogListBuilder<T> : DialogBuilder<T>
    {
        public new IList<T> InitValue { get; set; }

        public System.Action<T> SelectedAction { get; set; }
    }
}
