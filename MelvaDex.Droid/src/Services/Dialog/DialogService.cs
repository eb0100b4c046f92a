/*
 * Shows native Android dialogs for the shared dialog interface: plain alerts, time and date
 * pickers, a text field, a list and an indeterminate progress dialog. Each Show method reads what
 * it needs from the builder, then posts a local function to the UI thread that builds the dialog,
 * wires every button to the builder's optional action and shows it. The result is wrapped in a
 * DroidDialog and stored in CurrentDialog, replacing the previous one, so DismissDialog reaches
 * only the most recently shown dialog.
 */
using System;
using System.Timers;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Text;
using Android.Content;
using MelvaDex.Core.Custom;
using MelvaDex.Core.Services.Dialog;
using Google.Android.Material.TextField;
using AlertDialog = Android.App.AlertDialog;
using MelvaDex.Droid.Extensions;

namespace MelvaDex.Droid.Services.Dialog
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Resolved again on every access, so the activity that posts a dialog and the one it is
        /// built on are whichever is current at that moment.
        /// </summary>
        private Activity CurrentActivity => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;

        private AlertDialog.Builder CreateBuilder(string title, string message, bool cancelable = true)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(CurrentActivity);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetCancelable(cancelable);

            return builder;
        }

        /// <summary>
        /// Maps the shared keyboard type onto Android input-type flags; any value not listed falls
        /// back to plain text.
        /// </summary>
        private InputTypes CreateInputType(KeyboardType keyboardType)
        {
            switch (keyboardType)
            {
                case KeyboardType.Text:
                    return InputTypes.ClassText;
                case KeyboardType.Numeric:
                    return InputTypes.ClassNumber;
                case KeyboardType.Email:
                    return InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
                case KeyboardType.Password:
                    return InputTypes.ClassText | InputTypes.TextVariationPassword;
                case KeyboardType.Url:
                    return InputTypes.ClassText | InputTypes.TextVariationUri;
                case KeyboardType.Number:
                    // Number differs from Numeric by also accepting a decimal point; Pin below
                    // uses the phone keypad.
                    return InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                case KeyboardType.Pin:
                    return InputTypes.ClassPhone;
                default:
                    return InputTypes.ClassText;
            }
        }
        
        /// <summary>
        /// Does nothing when no dialog has been shown yet; otherwise it closes only the dialog
        /// stored last.
        /// </summary>
        public void DismissDialog()
        {
            CurrentDialog?.Dismiss();
        }

        public IDialog CurrentDialog { get; set; }

        public void ShowDialog(DialogBuilder builder)
        {
            void ShowDialog()
            {
                var dialogBuilder =
                    CreateBuilder(builder.Title, builder.Message, builder.Cancelable);

                dialogBuilder.SetPositiveButton(builder.PositiveButtonText,
                    (sender, args) => { builder.PositiveButtonAction?.Invoke(); });

                dialogBuilder.SetNegativeButton(builder.NegativeButtonText,
                    (sender, args) => { builder.NegativeButtonAction?.Invoke(); });

                dialogBuilder.SetNeutralButton(builder.NeutralButtonText,
                    (sender, args) => { builder.NeutralButtonAction?.Invoke(); });

                CurrentDialog = new DroidDialog(
                    dialogBuilder.Create(), builder);
                CurrentDialog.Show();
            }

            // The caller may be on any thread; building and showing happen on the UI thread of the
            // activity current at the time of this call.
            CurrentActivity.RunOnUiThread(ShowDialog);
        }

        public void ShowTimePickerDialog(DialogBuilder<TimeSpan> builder, bool is24Hours = true)
        {
            var initHours = builder.InitValue.Hours;
            var initMinutes = builder.InitValue.Minutes;
            var initSeconds = builder.InitValue.Seconds;

            void ShowDialog()
            {
                var timePicker = new TimePickerDialog(
                    CurrentActivity,
                    (sender, args) =>
                    {
                        // The picker has no seconds, so the initial seconds are carried into the
                        // result: an initial 08:30:45 with 9:15 picked gives 09:15:45.
                        builder.PositiveButtonAction?.Invoke(new TimeSpan(args.HourOfDay, args.Minute, initSeconds));
                    },
                    initHours, initMinutes,
                    is24Hours);

                // SetButton2 and SetButton3 fill the negative and neutral slots; the picker's own
                // positive button triggers the time-set callback above.
                timePicker.SetButton2(builder.NegativeButtonText,
                    (sender, args) => { builder.NegativeButtonAction?.Invoke(); });

                timePicker.SetButton3(builder.NeutralButtonText,
                    (sender, args) => { builder.NeutralButtonAction?.Invoke(); });

                timePicker.SetCancelable(builder.Cancelable);

                CurrentDialog = new DroidDialog(timePicker, builder);
                CurrentDialog.Show();
            }

            CurrentActivity.RunOnUiThread(ShowDialog);
        }

        public void ShowDatePickerDialog(DialogBuilder<DateTime> builder)
        {
            var initYear = builder.InitValue.Year;
            // Android's date picker counts months from 0 while DateTime counts from 1, so March
            // (3) goes in as 2 and comes back as args.Month + 1 = 3; the time of day in the result
            // is always midnight.
            var initMonth = builder.InitValue.Month - 1;
            var initDay = builder.InitValue.Day;

            void ShowDialog()
            {
                var datePicker = new DatePickerDialog(
                    CurrentActivity,
                    (sender, args) =>
                    {
                        builder.PositiveButtonAction?.Invoke(new DateTime(args.Year, args.Month + 1, args.DayOfMonth));
                    },
                    initYear, initMonth, initDay);

                datePicker.SetButton2(builder.NegativeButtonText,
                    (sender, args) => { builder.NegativeButtonAction?.Invoke(); });

                datePicker.SetButton3(builder.NeutralButtonText,
                    (sender, args) => { builder.NeutralButtonAction?.Invoke(); });

                datePicker.SetCancelable(builder.Cancelable);
                // Create builds the dialog's views before it is wrapped and shown.
                datePicker.Create();

                CurrentDialog = new DroidDialog(datePicker, builder);
                CurrentDialog.Show();
            }

            CurrentActivity.RunOnUiThread(ShowDialog);
        }

        public void ShowTextInputDialog(DialogBuilder<string> builder)
        {
            void ShowDialog()
            {
                var dialogBuilder =
                    CreateBuilder(builder.Title, builder.Message, builder.Cancelable);
                var view = CurrentActivity.LayoutInflater.Inflate(Resource.Layout.layout_edittext_dialog, null);

                TextInputEditText inputEt = view.FindViewById<TextInputEditText>(Resource.Id.edittext_dialog_et);
                TextInputLayout inputIl = view.FindViewById<TextInputLayout>(Resource.Id.edittext_dialog_il);
                inputIl.Hint = builder.Hint;
                inputIl.Focusable = true;
                inputIl.FocusableInTouchMode = true;
                inputEt.Text = builder.InitValue;
                // Opens the soft keyboard when the field gains focus and hides it when focus
                // leaves; each button handler below clears focus first so the keyboard is hidden
                // as the dialog closes.
                inputEt.FocusChange += (sender, e) =>
                {
                    if (e.HasFocus)
                    {
                        var inputMethodManager =
                            CurrentActivity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                        inputMethodManager.ShowSoftInput(inputEt, ShowFlags.Forced);
                        inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
                    }
                    else
                    {
                        var inputMethodManager =
                            CurrentActivity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                        inputMethodManager.HideSoftInputFromWindow(inputEt.WindowToken, 0);
                    }
                };

                // Validation is wired only when both an error text and a condition are given;
                // otherwise the field never shows an error.
                if (!string.IsNullOrEmpty(builder.ErrorText) && builder.ErrorCondition != null)
                {
                    inputIl.ErrorEnabled = true;
                    inputEt.AfterTextChanged += (sender, e) =>
                    {
                        // A condition returning true counts as valid and clears the message. It
                        // runs after each edit, so the initial value is not checked until the text
                        // changes, and the message does not affect which buttons can be pressed.
                        inputIl.Error = builder.ErrorCondition.Invoke(inputEt.Text) ? string.Empty : builder.ErrorText;
                    };
                }

                inputEt.InputType = CreateInputType(builder.KeyboardType);

                dialogBuilder.SetView(view);
                dialogBuilder.SetPositiveButton(builder.PositiveButtonText,
                    (sender, args) =>
                    {
                        inputEt.ClearFocus();
                        builder.PositiveButtonAction?.Invoke(inputEt.Text);
                    });

                dialogBuilder.SetNegativeButton(builder.NegativeButtonText,
                    (sender, args) =>
                    {
                        inputEt.ClearFocus();
                        builder.NegativeButtonAction?.Invoke();
                    });

                dialogBuilder.SetNeutralButton(builder.NeutralButtonText,
                    (sender, args) =>
                    {
                        inputEt.ClearFocus();
                        builder.NeutralButtonAction?.Invoke();
                    });

                CurrentDialog = new DroidDialog(dialogBuilder.Create(), builder);
                CurrentDialog.Show();

                // Focus is requested after Show so the focus handler above opens the keyboard for
                // a dialog already on screen; DroidDialog.Show runs at once here because this code
                // is already on the UI thread.
                inputEt.RequestFocus();
            }

            CurrentActivity.RunOnUiThread(ShowDialog);
        }

        public void ShowListDialog<T>(DialogListBuilder<T> builder)
        {
            var initValues = builder.InitValue;

            void ShowDialog()
            {
                // Each row shows an item as text in the platform's single-line list layout, in the
                // same order as InitValue.
                var arrayAdapter = new ArrayAdapter<T>(CurrentActivity, Android.Resource.Layout.SimpleListItem1);
                foreach (var item in initValues)
                {
                    arrayAdapter.Add(item);
                }

                // The message is left null because an alert dialog with a message does not show
                // its list items.
                var dialogBuilder =
                    CreateBuilder(builder.Title, null, builder.Cancelable);

                // args.Which is the tapped row's index, used to pick the same item from InitValue;
                // tapping a row also closes the dialog.
                dialogBuilder.SetAdapter(arrayAdapter,
                    (sender, args) => { builder.SelectedAction?.Invoke(initValues[args.Which]); });

                dialogBuilder.SetNegativeButton(builder.NegativeButtonText,
                    (sender, args) => { builder.NegativeButtonAction?.Invoke(); });

                dialogBuilder.SetNeutralButton(builder.NeutralButtonText,
                    (sender, args) => { builder.NeutralButtonAction?.Invoke(); });

                CurrentDialog = new DroidDialog(dialogBuilder.Create(), builder);
                CurrentDialog.Show();
            }

            CurrentActivity.RunOnUiThread(ShowDialog);
        }

        public void ShowProgressDialog(DialogBuilder builder)
        {
            void ShowDialog()
            {
                // The spinner shows no progress value since the dialog is set to indeterminate
                // below; SetButton fills the positive slot.
                var progress = new ProgressDialog(CurrentActivity);
                progress.SetTitle(builder.Title);
                progress.SetMessage(builder.Message);

                progress.SetButton(builder.PositiveButtonText,
                    (sender, args) => { builder.PositiveButtonAction?.Invoke(); });

                progress.SetButton2(builder.NegativeButtonText,
                    (sender, args) => { builder.NegativeButtonAction?.Invoke(); });

                progress.SetButton3(builder.NeutralButtonText,
                    (sender, args) => { builder.NeutralButtonAction?.Invoke(); });

                progress.SetCancelable(builder.Cancelable);
                progress.Indeterminate = true;

                CurrentDialog = new DroidDialog(progress, builder);
                CurrentDialog.Show();
            }

            CurrentActivity.RunOnUiThread(ShowDialog);
        }
    }
}
