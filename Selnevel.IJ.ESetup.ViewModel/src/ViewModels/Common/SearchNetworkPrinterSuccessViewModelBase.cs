/*
 * Replaces the inherited Next command when a network printer is found. A blocked product shows a
 * popup and keeps the screen open. Otherwise the selected printer becomes the use case's target,
 * the unselected printers are released through IgnorePrinters, and the wizard moves on.
 */
using System.Linq;

using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels.Common
{
    /// <summary>
    /// Base class of SearchNetworkPrinterSuccess
    /// </summary>
    public class SearchNetworkPrinterSuccessViewModelBase : SearchPrinterSuccessViewModelBase
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objectArgs">generic objects as parameters from Window</param>
        /// <param name="caller">caller of this method</param>
        public SearchNetworkPrinterSuccessViewModelBase(object[] objectArgs, [System.Runtime.CompilerServices.CallerFilePath] string caller = null) : base(objectArgs, caller)
        {

            NextButtonCommand = RegisterCommand(() =>
            {
                // This check runs before anything changes, so a blocked printer leaves
                // TargetPrinter and the printer list as they were.
                if (this.MsUseCase.IsBlockProductExisted(this.SelectedPrinter.DeviceID))
                {
                    ShowPopupCommand.Execute();
                    return;
                }

                this.MsUseCase.TargetPrinter = this.SelectedPrinter;

                // Dispose all printers that not selected except of USB.
                this.IgnorePrinters(false);

                // goto next
                this.InnerGotoNextCommand.Execute();
            }, nameof(NextButtonCommand), ViewCommandType.RestartWindow);
            
        }
    }
}
