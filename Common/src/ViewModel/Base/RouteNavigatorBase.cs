using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Decides the screen after a given screen from what ran there. The view-model factory
    /// creates one for each screen from the screen's row.
    /// </summary>
    public abstract class RouteNavigatorBase
    {
        /// <summary>
        /// Copy of the last executed command, or null before any.
        /// </summary>
        protected ViewCommand LastCommand => ActivityHistory.LastCommandAsClone;

        /// <summary>
        /// Copy of the last process that ran, or null before any.
        /// </summary>
        protected ViewProcess LastProcess => ActivityHistory.LastProcessAsClone;

        /// <summary>
        /// Names the next screen.
        /// </summary>
        /// <returns>Class name of the next view model, or null to stay.</returns>
        public abstract string GetNextViewModelName();
    }
}
