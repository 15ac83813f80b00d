/*
 * Base for network printers built from an ICnwidsdPrinterInfo record. The model name and serial go
 * to PrinterBase, the IP string is parsed, and the IPv4/IPv6 checks follow the parsed
 * AddressFamily. CreatePrinter picks the subclass from CurrentConnectMode. Matching passes
 * IInfraPrinter to PrinterBase.IsSamePrinter, so two infra printers whose device IDs match compare
 * full serial numbers.
 */
using System.Net;
using System.Net.Sockets;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal abstract class InfraPrinter : PrinterBase, IInfraPrinter
    {
        public IPAddress IPAddress { get; }

        public string MacAddress { get; }

        public string IPAddressStr { get { return IPAddress.ToString(); } }

        public bool IsIPv4Printer { get { return IPAddress.AddressFamily == AddressFamily.InterNetwork; } }

        public bool IsIPv6Printer { get { return IPAddress.AddressFamily == AddressFamily.InterNetworkV6; } }

        protected InfraPrinter(ICnwidsdPrinterInfo printerInfo)
            : base(printerInfo?.ModelName, printerInfo?.SerialNumberStr)
        {
            // IPAddress.Parse throws on a missing or malformed string, so a bad address stops
            // construction instead of leaving IPAddress unset.
            IPAddress = IPAddress.Parse(printerInfo.IpAddressStr);
            MacAddress = printerInfo.MacAddressStr;
        }

        public override bool IsSamePrinter(IPrinter printer)
        {
            return IsSamePrinter<IInfraPrinter>(printer);
        }

        public override string ToString()
        {
            return DeviceID + ":" + SerialNumber + ":" + MacAddress + ":" + IPAddressStr;
        }

        internal static IPrinter CreatePrinter(ICnwidsdPrinterInfo printerInfo)
        {
            // Without a model name no printer is built, whatever the connect mode.
            if (string.IsNullOrEmpty(printerInfo.ModelName))
            {
                return null;
            }

            // For example, mode 5 gives WifiInfraPrinter, 3 gives WiredInfraPrinter and 6 to 8
            // give DirectPrinter; any other value, such as 4, gives null.
            switch (printerInfo.CurrentConnectMode)
            {
                case 5:
                    // WIFI INFRA
                    return new WifiInfraPrinter(printerInfo);
                case 3:
                    // Wired INFRA
                    return new WiredInfraPrinter(printerInfo);
                case 6:
                case 7:
                case 8:
                    // Direct
                    return new DirectPrinter(printerInfo);
                default:
                    // Fail
                    return null;
            }
        }

        protected override bool CompareBetweenSameType(IPrinter printer)
        {
            return SerialNumber == printer.SerialNumber;
        }
    }
}
