/*
 * A bindable tile for one tool. Every property except Action raises PropertyChanged on each set,
 * even when the new value equals the old one, so a bound view is told about every assignment.
 * Action is a plain auto-property and is the only member that stays silent.
 */
using System;
using MvvmCross.ViewModels;

namespace MelvaDex.Core.ViewItems
{
    /// <summary>
    /// Raises PropertyChanged, because ToolService changes the flashlight tile's title and colours
    /// after it is bound. Colours are "#RRGGBB" strings.
    /// </summary>
    public class ToolViewItem : MvxNotifyPropertyChanged
    {
        private string title;
        private string iconId;
        private string titleColor;
        private string titleBackground;
        private string iconColor;
        private string iconBackground;

        /// <summary>
        /// Replacing Action after binding sends no notification, so a view that has already read it
        /// is not told of the change.
        /// </summary>
        public Action Action { get; set; }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                // The lambda form takes the property name from the expression itself, so renaming
                // the property also renames the notification. Each of the other setters repeats
                // this pattern with its own property.
                RaisePropertyChanged(() => Title);
            }
        }

        public string IconId
        {
            get => iconId;
            set
            {
                iconId = value;
                RaisePropertyChanged(() => IconId);
            }
        }

        public string TitleColor
        {
            get => titleColor;
            set
            {
                titleColor = value;
                RaisePropertyChanged(() => TitleColor);
            }
        }

        public string TitleBackground
        {
            get => titleBackground;
            set
            {
                titleBackground = value;
                RaisePropertyChanged(() => TitleBackground);
            }
        }

        public string IconColor
        {
            get => iconColor;
            set
            {
                iconColor = value;
                RaisePropertyChanged(() => IconColor);
            }
        }

        public string IconBackground
        {
            get => iconBackground;
            set
            {
                iconBackground = value;
                RaisePropertyChanged(() => IconBackground);
            }
        }
    }
}
