/*
 * Holds the settings of a dialog, with no behaviour of its own: title, message, a label and an
 * Action for each of the positive, negative and neutral buttons, and a cancelable flag.
 */
using System;

namespace MelvaDex.Core.Custom
{
    public class DialogBuilder
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public string PositiveButtonText { get; set; }

        public Action PositiveButtonAction { get; set; }

        public string NegativeButtonText { get; set; }

        public Action NegativeButtonAction { get; set; }

        public string NeutralButtonText { get; set; }

        public Action NeutralButtonAction { get; set; }

        public bool Cancelable { get; set; }
    }
}
