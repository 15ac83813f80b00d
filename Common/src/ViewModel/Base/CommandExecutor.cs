using System;
using System.Windows.Input;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// A command of a screen. Executing it records it in the activity history as the last
    /// command, by name, before its action runs, so that the route navigator asked during the
    /// action sees it. Created through RegisterCommand and RegisterInnerCommand.
    /// </summary>
    public class CommandExecutor : ICommand
    {
        private readonly Action execute;

        private readonly Func<CommandExecutor, string> nameResolver;

        private string commandName;

        /// <summary>
        /// Creates the command.
        /// </summary>
        /// <param name="execute">What the command does.</param>
        /// <param name="commandName">Name of the command, or null to take it from where the screen holds it.</param>
        /// <param name="commandType">Kind of the command.</param>
        /// <param name="viewModelName">Class name of the screen's view model.</param>
        /// <param name="nameResolver">Names a command registered without a name.</param>
        internal CommandExecutor(Action execute, string commandName, ViewCommandType commandType, string viewModelName, Func<CommandExecutor, string> nameResolver)
        {
            this.execute = execute;
            this.commandName = commandName;
            this.CommandType = commandType;
            this.ViewModelName = viewModelName;
            this.nameResolver = nameResolver;
        }

        /// <summary>
        /// Never raised: a command can always execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Name of the command. A command registered without a name is named after the property
        /// of the screen that holds it, since route navigators tell commands apart by those names.
        /// </summary>
        public string CommandName
        {
            get
            {
                // Resolved on first use: the property is assigned only after registration returns.
                if (this.commandName == null)
                {
                    this.commandName = this.nameResolver?.Invoke(this);
                }

                return this.commandName;
            }
        }

        /// <summary>
        /// Kind of the command.
        /// </summary>
        public ViewCommandType CommandType { get; }

        /// <summary>
        /// Class name of the screen's view model.
        /// </summary>
        public string ViewModelName { get; }

        /// <summary>
        /// A command can always execute.
        /// </summary>
        /// <param name="parameter">Not used.</param>
        /// <returns>Always true.</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command from the view.
        /// </summary>
        /// <param name="parameter">Not used.</param>
        public void Execute(object parameter)
        {
            this.Execute();
        }

        /// <summary>
        /// Records the command as the last one and runs its action.
        /// </summary>
        public void Execute()
        {
            ActivityHistory.AddCommand(new ViewCommand(this.ViewModelName, this.CommandName, this.CommandType));
            CrossModelHandler.TraceLog("Command " + this.ViewModelName + "." + this.CommandName);
            this.execute?.Invoke();
        }
    }
}
