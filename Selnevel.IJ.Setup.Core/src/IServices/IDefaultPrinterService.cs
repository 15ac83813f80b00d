namespace Selnevel.IJ.Setup.Core.IServices
{
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// This class provides the interface of DefaultPrinterService.
    /// </summary>
    public interface IDefaultPrinterService
    {
        /// <summary>
        /// This method check default printer mode of the operating system.
        /// </summary>
        /// <returns>If true, legacy default printer mode.If false, other mode.</returns>
        bool IsLegacyDefaultPrinterMode();

        /// <summary>
        /// This method set printer as default printer.
        /// </summary>
        /// <param name="printerName">Printer name which want to set as default printer.</param>
        void SetAsDefaultPrinter(string printerName);

        /// <summary>
        /// This method get default printer name which was set in operating system for legacy default printer mode of OS.
        /// </summary>
        /// <returns>Printer Name which was set as default printer in operating system.</returns>
        string GetDefaultPrinter();
    }
}
