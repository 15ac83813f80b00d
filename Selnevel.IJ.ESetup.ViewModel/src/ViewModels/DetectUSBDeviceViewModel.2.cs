/*
 * Marks the target printer as a USB connection on startup when that printer supports only USB and
 * is connected over USB. The startup result is true on every path.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.ESetup.ViewModel.Properties;
using Selnevel.IJ.ESetup.ViewModel.ViewModels.Common;
using System;

namespace Selnevel.IJ.ESetup.ViewModel.ViewModels
{
    /// <summary>
    /// This class is the DetectUSBDeviceViewModel.
    /// </summary>
    public class DetectUSBDeviceViewModel : ConnectionSuccessViewModelBase
    {
        #region properties        
        /// <summary>
        /// Initialize new instance of DetectUSBDeviceViewModel
        /// </summary>
        /// <param name="objectArgs">array of objects</param>
        public DetectUSBDeviceViewModel(object[] objectArgs) : base(objectArgs)
        {
            // Must be set before StartupProcess runs, because the delegate dereferences it without
            // a null check.
            MsConnectionUsecase = ExtractAppUseCase<IESetupConnectionUseCase>();

            StartupProcess = () =>
            {
                // With no target printer, nothing is changed and the startup still succeeds.
                if (MsConnectionUsecase.TargetPrinter == null)
                {
                    return true;
                }

                // The switch applies only when this list has exactly one entry and that entry is
                // Usb; for example, a list of Usb and Wifi leaves the target unchanged.
                var supportIfPriority = MsConnectionUsecase.TargetPrinter.SupportIFPriorityList;

                // Printer only support USB 
                if (supportIfPriority.Count == 1 && supportIfPriority.Contains(SupportIF.Usb) && MsConnectionUsecase.TargetPrinter.IsUsbConnected)
                {
                    // This call is the delegate's only effect; the return value does not tell
                    // whether it happened.
                    MsConnectionUsecase.SetTargetPrinterAsUsb();
                    return true;
                }

                // Also true when the printer does not qualify, so callers cannot tell from the
                // result whether the target was switched.
                return true;
            };
        }

        /// <summary>
        /// get/set for MsConnectionUsecase
        /// </summary>
        protected IESetupConnectionUseCase MsConnectionUsecase { get; }
        #endregion
    }
}
