namespace Selnevel.IJ.Setup.Core.IServices
{
    using System;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// Searches for printers on USB ports; each found printer is reported through
    /// SearchCallBackAction.
    /// </summary>
    public interface IUsbPortSearchService
    {
        /// <summary>
        /// Called once for each printer found.
        /// </summary>
        Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// This method get the usb printers.
        /// </summary>
        /// <returns>The search results.</returns>
        bool SearchUsbPrinters();

        /// <summary>
        /// This method try to get the targhet printer.
        /// </summary>
        /// <param name="printer">Search key information.</param>
        /// <returns>The printers that can be printed.</returns>
        bool SearchTargetUsbPrinter(IPrinter printer);
    }
}
