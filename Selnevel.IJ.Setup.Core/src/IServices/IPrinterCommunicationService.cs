namespace Selnevel.IJ.Setup.Core.IServices
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// This class provides the interface of PrinterCommunicationService.
    /// </summary>
    public interface IPrinterCommunicationService
    {
        /// <summary>
        /// Printer that all calls in this service talk to; set it before calling them.
        /// </summary>
        IPrinter TargetPrinter
        {
            // Returns the current target printer.
            get;
            // Replaces the target printer used by later calls.
            set;
        }

        /// <summary>
        /// This method notifies error message and return the support code.
        /// </summary>
        /// <param name="isSkipNotifyError">Whether to ignore Printer error notifications or not.</param>
        /// <param name="previousSupportCode">Support code saved before printer communication.</param>
        /// <param name="tagResultPairs">Notify Result.</param>
        /// <returns>Notify Result.</returns>
        bool IsNotifyDeviceError(
            bool isSkipNotifyError,
            string previousSupportCode,
            out Dictionary<string, string> tagResultPairs);

        /// <summary>
        /// Get the device services before the smart GS.
        /// </summary>
        /// <param name="readDataListWithIvecTag">Read data list with tag name.</param>
        /// <returns>The result when get the capabilities.</returns>
        bool GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag);

        /// <summary>
        /// Null means it could not be determined whether automatic firmware update setting is
        /// needed.
        /// </summary>
        bool? IsNeedSettingAutoRomUpdate();

        /// <summary>
        /// Turns automatic firmware update on or off on the printer; returns whether it succeeded.
        /// </summary>
        bool SetConfigurationAutoRomUpdate(bool isEnable);

        /// <summary>
        /// Returns the printer's PDR value, which is documented elsewhere as the serial number.
        /// </summary>
        string GetPDR();

        /// <summary>
        /// Get the supplementary information to supported functions.
        /// </summary>
        /// <param name="tagResultPairs">Result of capability.</param>
        /// <returns>The result when get the capabilities.</returns>
        bool GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs);

        /// <summary>
        /// Null means it could not be determined whether subscription activation is needed.
        /// </summary>
        bool? IsNeedSubScriptionActivate();
    }
}
