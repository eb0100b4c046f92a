/*
 * Makes code reference the Android widget events and properties, the collection, property-change
 * and command interfaces, and the MvvmCross types that data binding reaches by reflection, so the
 * linker keeps them in the build. Each Include method takes an instance, subscribes to one of its
 * events, and reads or writes its properties inside the handler. The handlers read and write back
 * the same properties so both getter and setter are referenced. The effect comes from the compiled
 * references, not from running the methods, and the methods share no state.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.IoC;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace MelvaDex.Droid {
    public class LinkerPleaseInclude {
        public void Include(Button button) {
            // Appending an empty string keeps the text the same but references both the Text
            // getter and setter.
            button.Click += (s, e) =>
            {
                button.Text = button.Text + "";
            };
        }

        public void Include(CheckBox checkBox) {
            checkBox.CheckedChange += (object sender, CheckBox.CheckedChangeEventArgs args) =>
            {
                // The handler references both the getter and setter of Checked.
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include(Switch @switch) {
            @switch.CheckedChange += (object sender, Switch.CheckedChangeEventArgs args) =>
            {
                @switch.Checked = !@switch.Checked;
            };
        }

        public void Include(View view) {
            view.Click += (s, e) =>
            {
                view.ContentDescription = view.ContentDescription + "";
            };
        }

        public void Include(TextView text) {
            text.AfterTextChanged += (object sender, Android.Text.AfterTextChangedEventArgs args) =>
            {
                text.Text = text.Text + "";
            };
            // This runs at once rather than in the handler, so Hint's getter and setter are
            // referenced outside the event.
            text.Hint = text.Hint + "";
        }

        public void Include(CheckedTextView text) {
            text.AfterTextChanged += (object sender, Android.Text.AfterTextChangedEventArgs args) =>
            {
                text.Text = text.Text + "";
            };
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb) {
            cb.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs args) =>
            {
                cb.Checked = !cb.Checked;
            };
        }

        public void Include(SeekBar sb) {
            sb.ProgressChanged += (object sender, SeekBar.ProgressChangedEventArgs args) =>
            {
                // This references both the getter and setter of Progress.
                sb.Progress = sb.Progress + 1;
            };
        }

        public void Include(RadioGroup radioGroup) {
            radioGroup.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs args) =>
            {
                // This references the CheckedId argument and the Check method together.
                radioGroup.Check(args.CheckedId);
            };
        }

        public void Include(RadioButton radioButton) {
            radioButton.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs args) =>
            {
                radioButton.Checked = args.IsChecked;
            };
        }

        public void Include(RatingBar ratingBar) {
            ratingBar.RatingBarChange += (object sender, RatingBar.RatingBarChangeEventArgs args) =>
            {
                // Adding 0f leaves the value the same but references both the getter and setter of
                // Rating.
                ratingBar.Rating = 0f + ratingBar.Rating;
            };
        }

        public void Include(Activity act) => act.Title = act.Title + "";

        public void Include(INotifyCollectionChanged changed) {
            changed.CollectionChanged += (s, e) =>
            {
                // The string is discarded; building it references every property of the event
                // arguments that a collection binding reads.
                var ignored = e.Action + "" + e.NewItems + "" + e.NewStartingIndex + "" + e.OldItems + "" + e.OldStartingIndex;
            };
        }

        public void Include(ICommand command) {
            command.CanExecuteChanged += (s, e) =>
            {
                // Both CanExecute and Execute are referenced, with null as the parameter.
                if (command.CanExecute(null)) {
                    command.Execute(null);
                }
            };
        }

        /// <summary>
        /// Assigning the parameter has no effect outside; only the constructor reference matters.
        /// </summary>
        public void Include(MvxPropertyInjector injector) => injector = new MvxPropertyInjector();

        public void Include(INotifyPropertyChanged changed) {
            changed.PropertyChanged += (sender, e) =>
            {
                var ignored = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context) {
            // This references Dispose on an existing context and the parameterless constructor of
            // the type.
            context.Dispose();
            var hasContext = new MvxTaskBasedBindingContext();
            hasContext.Dispose();
        }

        public void Include(RecyclerView.ViewHolder vh, MvxRecyclerView list) {
            // The empty handlers reference the Click and LongClick events of the item view.
            vh.ItemView.Click += (sender, args) => { ; };
            vh.ItemView.LongClick += (sender, args) => { ; };

            // Setting ItemsSource to null references its setter on the recycler view.
            list.ItemsSource = null;
            list.Click += (sender, args) => { ; };
        }
    }
}
