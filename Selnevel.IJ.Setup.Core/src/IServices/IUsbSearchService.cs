namespace Selnevel.IJ.Setup.Core.IServices
{
    using System;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// This class provides the interface of UsbSearchService.
    /// </summary>
    public interface IUsbSearchService
    {
        /// <summary>
        /// Called once for each USB printer found.
        /// </summary>
        Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// This method get the usb printers.
        /// </summary>
        /// <returns>The search results.</returns>
        bool SearchUsbPrinters();

        /// <summary>
        /// Same as SearchUsbPrinters, with the search time limited in milliseconds.
        /// </summary>
        bool SearchUsbPrinters(int searchTimeoutMilliSec);

        /// <summary>
        /// This method try to get the target printer.
        /// </summary>
        /// <param name="printer">Search key information.</param>
        /// <returns>The printers that can be printed.</returns>
        bool SearchTargetUsbPrinter(IPrinter printer);

        /// <summary>
        /// Same as SearchTargetUsbPrinter, with the search time limited in milliseconds.
        /// </summary>
        bool SearchTargetUsbPrinter(IPrinter printer, int searchTimeoutMilliSec);
    }
}
