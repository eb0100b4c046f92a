// Stand-in for MvvmCross 8 (not served here): ICommand implementations with optional canExecute.
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    /// <summary>
    /// Wraps actions as ICommands whose Execute runs the action only when the optional canExecute
    /// predicate allows it, and a missing predicate always allows it; the generic form converts its
    /// object parameter to T first.
    /// </summary>
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
        void Execute();
        bool CanExecute();
    }

    public class MvxCommand : IMvxCommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute();
        public bool CanExecute() => CanExecute(null);

        /// <summary>Runs the action only when CanExecute is true; the parameter is ignored.</summary>
        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute();
        }

        public void Execute() => Execute(null);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(ToT(parameter));
        public bool CanExecute() => CanExecute(null);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                execute(ToT(parameter));
        }

        public void Execute() => Execute(null);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>null gives default(T); a value of another type is converted (e.g. "3" for an int command).</summary>
        private static T ToT(object parameter)
        {
            if (parameter is T value)
                return value;
            if (parameter == null)
                return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(target.IsEnum ? Enum.Parse(target, parameter.ToString()) : Convert.ChangeType(parameter, target));
        }
    }
}
