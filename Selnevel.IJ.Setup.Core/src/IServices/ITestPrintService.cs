namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// This class provides the interface of TestPrintService.
    /// </summary>
    public interface ITestPrintService
    {
        /// <summary>
        /// This method sends test print data to the specified printer.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        /// <returns>Test printing Result.</returns>
        bool SendTestPrintData(string printerName);
    }
}
