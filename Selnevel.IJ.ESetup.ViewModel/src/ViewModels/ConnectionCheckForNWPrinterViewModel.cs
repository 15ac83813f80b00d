/*
 * Gives the connection-check base class its network-printer check. The base is built with the
 * ConnectionFail popup, and this class returns the use case's check result.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// Network Printer Connection Check View
    /// </summary>
    public class ConnectionCheckForNWPrinterViewModel : ConnectionCheckAndSearchAgainViewModelBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="objectArgs">object args</param>
        public ConnectionCheckForNWPrinterViewModel(object[] objectArgs) : base(objectArgs, PopupType.ConnectionFail)
        {
        }

        /// <summary>
        /// Network printer connection check process
        /// </summary>
        protected override ViewProcessResult CheckPrinterConnectionProcess()
        {
            // The use case's result goes back to the base class unchanged.
            return MsConnectionUseCase.CheckTargetNetworkPrinterConnection();
        }
    }
}
