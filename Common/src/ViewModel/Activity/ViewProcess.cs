namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// History entry of a process that ran on a screen, with the result it returned.
    /// </summary>
    public class ViewProcess
    {
        /// <summary>
        /// Creates the entry.
        /// </summary>
        /// <param name="viewModelName">Class name of the screen's view model.</param>
        /// <param name="processName">Name of the process, e.g. "StartupProcess".</param>
        /// <param name="processResult">What the process returned.</param>
        public ViewProcess(string viewModelName, string processName, object processResult)
        {
            this.ViewModelName = viewModelName;
            this.ProcessName = processName;
            this.ProcessResult = processResult;
        }

        /// <summary>
        /// Class name of the screen's view model.
        /// </summary>
        public string ViewModelName { get; }

        /// <summary>
        /// Name of the process: "StartupProcess", "PreNextProcess", "PreAutoNavigateProcess" or "PreBackProcess".
        /// </summary>
        public string ProcessName { get; }

        /// <summary>
        /// What the process returned (a boxed ViewProcessResult, bool, object[] ...).
        /// </summary>
        public object ProcessResult { get; }

        /// <summary>
        /// Gives a copy, so that readers of the history cannot change it.
        /// </summary>
        /// <returns>The copy.</returns>
        public ViewProcess Clone()
        {
            return new ViewProcess(this.ViewModelName, this.ProcessName, this.ProcessResult);
        }
    }
}
