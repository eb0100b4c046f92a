/*
 * Platform-neutral dialog contract: each Show method takes a builder typed by the kind of value
 * the dialog collects, namely TimeSpan, DateTime, string or list item type T.
 */
using System;
using MelvaDex.Core.Custom;

namespace MelvaDex.Core.Services.Dialog
{
    /// <summary>
    /// Shows dialogs on the platform; implemented by the Android head.
    /// </summary>
    public interface IDialogService
    {
        IDialog CurrentDialog { get; set; }

        void DismissDialog();

        void ShowDialog(DialogBuilder builder);

        /// <summary>
        /// Callers that omit is24Hours get a 24-hour clock.
        /// </summary>
        void ShowTimePickerDialog(DialogBuilder<TimeSpan> builder, bool is24Hours = true);

        void ShowDatePickerDialog(DialogBuilder<DateTime> builder);

        void ShowTextInputDialog(DialogBuilder<string> builder);

        void ShowListDialog<T>(DialogListBuilder<T> builder);

        void ShowProgressDialog(DialogBuilder builder);
    }
}
