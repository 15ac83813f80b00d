namespace Selnevel.IJ.Setup.Core.IServices
{
    using System;
    using System.Threading.Tasks;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

    /// <summary>
    /// This class provides the interface of SnmpLanSearchService.
    /// </summary>
    public interface ISnmpLanSearchService
    {
        /// <summary>
        /// Gets and Sets a callback during LAN-Printer Search.
        /// </summary>
        Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// This method get the infra printers.
        /// </summary>
        /// <returns>The search results.</returns>
        Task<bool> SearchInfraPrintersAsync();

        /// <summary>
        /// This method get the wifi infra printers.
        /// </summary>
        /// <returns>The search results.</returns>
        Task<bool> SearchWifiInfraPrintersAsync();

        /// <summary>
        /// Looks for the given printer over Wi-Fi LAN; filter, if given, narrows the match, and
        /// printer may be replaced.
        /// </summary>
        bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// Same as SearchTargetWifiLanPrinter, over wired LAN.
        /// </summary>
        bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter = null);

        /// <summary>
        /// Searches asynchronously for printers on wired LAN.
        /// </summary>
        Task<bool> SearchWiredInfraPrintersAsync();

        /// <summary>
        /// Looks up a printer by host name.
        /// </summary>
        IPrinter SearchInfraPrinterByHost(string hostName);

        /// <summary>
        /// Looks up a printer by IP address.
        /// </summary>
        IPrinter SearchInfraPrinterByIp(System.Net.IPAddress ipAddress);
    }
}
