/*
 * Bindable note row: Id is a plain auto-property, while the four text properties notify listeners
 * on each set, so edits to a bound instance reach the view without rebuilding the list.
 */
using MvvmCross.ViewModels;

namespace MelvaDex.Core.ViewItems
{
    /// <summary>
    /// Raises PropertyChanged, because NoteViewItemFactory.Update edits a bound instance.
    /// </summary>
    public class NoteViewItem : MvxNotifyPropertyChanged
    {
        private string title;
        private string content;
        private string timeStamp;
        private string deleteTitle;

        /// <summary>
        /// A change to Id after binding is not reported to the view.
        /// </summary>
        public string Id { get; set; }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                // The lambda names the property by expression, so a rename keeps the notification
                // in step; it fires on every assignment, even when the value is unchanged, and the
                // other three setters behave the same way.
                RaisePropertyChanged(() => Title);
            }
        }

        public string Content
        {
            get => content;
            set
            {
                content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        /// <summary>
        /// Date as "dd.MM.yyyy".
        /// </summary>
        public string TimeStamp
        {
            get => timeStamp;
            set
            {
                timeStamp = value;
                RaisePropertyChanged(() => TimeStamp);
            }
        }

        public string DeleteTitle
        {
            get => deleteTitle;
            set
            {
                deleteTitle = value;
                RaisePropertyChanged(() => DeleteTitle);
            }
        }
    }
}
