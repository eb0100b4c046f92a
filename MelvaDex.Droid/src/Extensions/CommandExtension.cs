using System.Windows.Input;

namespace MelvaDex.Droid.Extensions {
    public static class CommandExtension {
        /// <summary>
        /// Runs a command that takes no parameter.
        /// </summary>
        public static void Execute(this ICommand command) => command.Execute(null);
    }
}
