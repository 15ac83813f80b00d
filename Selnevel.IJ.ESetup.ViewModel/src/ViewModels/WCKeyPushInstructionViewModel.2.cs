/*
 * Sets up a view whose StartupProcess calls the inherited DetectSpecificClsPrinter and returns its
 * result as the startup result. Everything else comes from SearchCLSBackgroundViewModelBase.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// ESetup    WCKeyPushInstructionViewModel
    /// </summary>
    public class WCKeyPushInstructionViewModel
        : SearchCLSBackgroundViewModelBase
    {
        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">array of object information</param>
        public WCKeyPushInstructionViewModel(object[] objectArgs)
            : base(objectArgs)
        {
            // Startup Process
            this.StartupProcess = () =>
            {
                // The value is passed through unchanged, so what follows startup depends entirely
                // on this call's outcome.
                return this.DetectSpecificClsPrinter();
            };
        }
        #endregion
    }
}
