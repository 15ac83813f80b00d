/*
 * Plain settable implementations of the record interfaces returned by the network search, the
 * Wi-Fi scan and the setup library. Tests set only the fields they check and rely on the defaults
 * for the rest.
 */
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Core.Tests
{
    /// <summary>
    /// A printer as the network search library reports it.
    /// </summary>
    internal sealed class FoundPrinter : ICnwidsdPrinterInfo
    {
        public int NicIndex { get; set; }

        /// <summary>
        /// A fixed IPv4 default; EPPrinterTests replaces it with an IPv6 address to show that the
        /// address family matters.
        /// </summary>
        public string IpAddressStr { get; set; } = "192.0.2.10";

        public string MacAddressStr { get; set; } = "00:11:22:33:44:55";

        public string SerialNumberStr { get; set; }

        public string ModelName { get; set; }

        public int DeviceType { get; set; }

        /// <summary>
        /// Left at 0 unless set; the printer tests map 5, 3 and 6 to Wi-Fi, wired and direct
        /// printers and 4 to no printer.
        /// </summary>
        public int CurrentConnectMode { get; set; }

        public string DeviceId { get; set; }

        public string BonjourName { get; set; }

        public bool IsUnicast { get; set; }

        public bool IsSameSegment { get; set; }
    }

    /// <summary>
    /// An access point as the PC's Wi-Fi scan reports it.
    /// </summary>
    internal sealed class ScannedAp : ICnwidifApInfo
    {
        public string SsidStr { get; set; }

        public string BssidStr { get; set; } = "AA:BB:CC:DD:EE:FF";

        /// <summary>
        /// Channel 6 unless set; the band tests override it.
        /// </summary>
        public uint Channel { get; set; } = 6;

        public int Rssi { get; set; }

        public int Noise { get; set; }
    }

    /// <summary>
    /// A Wi-Fi profile stored on the PC.
    /// </summary>
    internal sealed class StoredProfile : ICnwidssSetupProfileInfo
    {
        public int HostNicIndex { get; set; }

        public string ProfileName { get; set; }

        public string Dot11Ssid { get; set; }

        /// <summary>
        /// Read by the factory as the profile's security; the access point tests cover its codes.
        /// </summary>
        public int Dot11Authentication { get; set; }

        public int Dot11Encryption { get; set; }

        public string Dot11Key { get; set; }

        public string Dot11EncryptKey { get; set; }

        public bool IsPassPhrase { get; set; }

        public int Dot11KeySize { get; set; }

        public int Dot11WepKeyPid { get; set; }
    }

    /// <summary>
    /// An access point as the printer's own search reports it.
    /// </summary>
    internal sealed class PrinterSeenAp : ICnwidssSetupApSearchResultInfo
    {
        public int Dot11APSearchResultPhyType { get; set; }

        public string Dot11APSearchResultSsid { get; set; } = "HomeWifi";

        public int Dot11APSearchResultChannel { get; set; } = 6;

        public int Dot11APSearchResultSignalLevel { get; set; }

        public string Dot11APSearchResultBssidStr { get; set; }

        public int Dot11APSearchResultEncryption { get; set; }

        /// <summary>
        /// Holds an ApPassAuthentication value as an integer; Open makes the factory offer no
        /// access point.
        /// </summary>
        public int Dot11APSearchResultAuthentication { get; set; }
    }
}
