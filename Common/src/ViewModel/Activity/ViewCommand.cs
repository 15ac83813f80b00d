using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// History entry of an executed command: which command of which screen ran.
    /// </summary>
    public class ViewCommand
    {
        /// <summary>
        /// Creates the entry.
        /// </summary>
        /// <param name="viewModelName">Class name of the screen's view model.</param>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="commandType">Kind of the command.</param>
        public ViewCommand(string viewModelName, string commandName, ViewCommandType commandType)
        {
            this.ViewModelName = viewModelName;
            this.CommandName = commandName;
            this.CommandType = commandType;
        }

        /// <summary>
        /// Class name of the screen's view model.
        /// </summary>
        public string ViewModelName { get; }

        /// <summary>
        /// Name of the command, e.g. "AutoNavigateCommand".
        /// </summary>
        public string CommandName { get; }

        /// <summary>
        /// Kind of the command.
        /// </summary>
        public ViewCommandType CommandType { get; }

        /// <summary>
        /// Gives a copy, so that readers of the history cannot change it.
        /// </summary>
        /// <returns>The copy.</returns>
        public ViewCommand Clone()
        {
            return new ViewCommand(this.ViewModelName, this.CommandName, this.CommandType);
        }
    }
}
