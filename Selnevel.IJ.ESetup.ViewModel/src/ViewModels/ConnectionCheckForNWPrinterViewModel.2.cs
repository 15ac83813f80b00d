/*
 * Runs the connection check for a network printer. The inherited check-and-search-again flow calls
 * CheckPrinterConnectionProcess, which hands the work to the connection use case, and the base is
 * given the ConnectionFail popup type.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// The ConnectionCheckForNWPrinter View Model
    /// </summary>
    public class ConnectionCheckForNWPrinterViewModel : ConnectionCheckAndSearchAgainViewModelBase
    {
        #region Fields
        /// <summary>
        /// Resolved once in the constructor and used for every connection check.
        /// </summary>
        private readonly IESetupConnectionUseCase msConnectionUseCase;
        #endregion
        #region Constructor

        /// <summary>
        /// Init Constructor
        /// </summary>
        /// <param name="objectArgs">Args</param>
        public ConnectionCheckForNWPrinterViewModel(object[] objectArgs):base(objectArgs, PopupType.ConnectionFail)
        {
            this.msConnectionUseCase = ExtractAppUseCase<IESetupConnectionUseCase>();
        }

        #endregion

        #region Override methods
        /// <summary>
        /// Checks the printer connection process.
        /// </summary>
        /// <returns>The connection check result</returns>
        protected override ViewProcessResult CheckPrinterConnectionProcess()
        {
            // The use case's result is returned unchanged, so the base decides what to do from it.
            return this.msConnectionUseCase.CheckTargetNetworkPrinterConnection();
        }
        #endregion
    }
}
