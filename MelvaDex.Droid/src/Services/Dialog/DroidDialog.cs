/*
 * Wraps a native alert dialog together with the builder it came from and exposes Show and Dismiss,
 * each posted to the UI thread of the activity current at the time of the call. If Dialog is null,
 * both do nothing.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Plugin.CurrentActivity;
using MelvaDex.Core.Custom;
using MelvaDex.Core.Services.Dialog;

namespace MelvaDex.Droid.Services.Dialog
{
    public class DroidDialog : IDialog
    {
        /// <summary>
        /// Looked up on every call rather than kept.
        /// </summary>
        private Activity CurrentActivity => CrossCurrentActivity.Current.Activity;

        public AlertDialog Dialog { get; set; }
        public DialogBuilder DialogBuilder { get; set; }

        public DroidDialog(AlertDialog dialog, DialogBuilder builder)
        {
            Dialog = dialog;
            DialogBuilder = builder;
        }

        public void Dismiss()
        {
            void DismissDialog()
            {
                Dialog?.Dismiss();
            }

            CurrentActivity.RunOnUiThread(DismissDialog);
        }

        public void Show()
        {
            void ShowDialog()
            {
                Dialog?.Show();
            }

            CurrentActivity.RunOnUiThread(ShowDialog);
        }
    }
}
