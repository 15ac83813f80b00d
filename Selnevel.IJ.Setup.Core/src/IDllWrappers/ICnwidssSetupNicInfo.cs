/*
 * Describes one host network adapter as ICnwidssWrapper.EnumNicInfo returns it. It covers the name
 * and index, the MAC, IPv4 addresses with DHCP and preference flags, several kinds of IPv6
 * address, and the current wireless link. All addresses are strings.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupNicInfo構造体)
    /// </summary>
    public interface ICnwidssSetupNicInfo
    {
        string FriendlyName { get; set; }

        /// <summary>
        /// This index is an int. ConnectCLS and ExecuteCablelessSetup take an int too, but the
        /// GetInfo, SetInfo and SaveConnectInfo overloads take a uint and need a cast; under
        /// unchecked arithmetic, (uint)-1 becomes 4294967295.
        /// </summary>
        int NicIndex { get; set; }

        string MacAddressStr { get; set; }

        bool Isv4Dhcp { get; set; }

        bool IsV4Preferred { get; set; }

        string Ipv4AddressStr { get; set; }

        string Ipv4NetMaskAddressStr { get; set; }

        string Ipv4RouterAddressStr { get; set; }

        string Ipv4DnsAddressStr { get; set; }

        string Ipv4PrimaryWinsAddressStr { get; set; }

        string Ipv4SecondaryWinsAddressStr { get; set; }

        bool IsV6Preferred { get; set; }

        string Ipv6AddressStr { get; set; }

        string Ipv6ManualAddressStr { get; set; }

        int Ipv6ManualPrefixLength { get; set; }

        string Ipv6StatefulAddressStr { get; set; }

        string Ipv6StatelessAddressStr { get; set; }

        string Ipv6TemporaryAddressStr { get; set; }

        string Ipv6LinkLocalAddressStr { get; set; }

        string Ipv6RouterAddress { get; set; }

        string Ipv6DnsAddressStr { get; set; }

        bool IsWlan { get; set; }

        bool IsConnectWlan { get; set; }

        string Dot11Ssid { get; set; }

        int Dot11PhyType { get; set; }

        int Dot11SignalLevel { get; set; }

        int Dot11Authentication { get; set; }

        int Dot11Encryption { get; set; }

        int Dot11Channel { get; set; }
    }
}
