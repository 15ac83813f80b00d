/*
 * Describes a device's full protocol state. It holds IPv4 manual and DHCP addresses, IPv6
 * link-local, stateful, stateless and manual addresses, and wireless settings for infrastructure,
 * AP mode and direct links. Addresses are strings, and every state, prefix length and security
 * code is an int. Many members repeat those of ICnwidssSetupInfraInfo and ICnwidssSetupStateInfo,
 * which are separate types with no shared base.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidssSetupProtocolInfo)
    /// </summary>
    public interface ICnwidssSetupProtocolInfo
    {
        int DhcpState { get; set; }

        string Ipv4ManualAddressStr { get; set; }

        string Ipv4ManualNetMaskAddressStr { get; set; }

        string Ipv4ManualRouterAddressStr { get; set; }

        /// <summary>
        /// The DHCP-obtained IPv4 values sit beside the manual ones above, so both sets can be read
        /// from one object.
        /// </summary>
        string Ipv4DhcpAddressStr { get; set; }

        string Ipv4DhcpNetMaskAddressStr { get; set; }

        string Ipv4DhcpRouterAddressStr { get; set; }

        int Ipv6State { get; set; }

        int Ipv6LinklocalState { get; set; }

        string Ipv6LinklocalAddress { get; set; }

        int Ipv6LinklocalPrefixlen { get; set; }

        int Ipv6Dhcp6State { get; set; }

        string Ipv6StatefulAddress { get; set; }

        int Ipv6StatefulPrefixlen { get; set; }

        int Ipv6StatelessState { get; set; }

        /// <summary>
        /// Stateless addresses come as eight numbered pairs, each Ipv6StatelessAddressN matched
        /// with Ipv6StatelessPrefixlenN. There is no array, so code has to address each pair by
        /// name.
        /// </summary>
        string Ipv6StatelessAddress1 { get; set; }

        int Ipv6StatelessPrefixlen1 { get; set; }

        string Ipv6StatelessAddress2 { get; set; }

        int Ipv6StatelessPrefixlen2 { get; set; }

        string Ipv6StatelessAddress3 { get; set; }

        int Ipv6StatelessPrefixlen3 { get; set; }

        string Ipv6StatelessAddress4 { get; set; }

        int Ipv6StatelessPrefixlen4 { get; set; }

        string Ipv6StatelessAddress5 { get; set; }

        int Ipv6StatelessPrefixlen5 { get; set; }

        string Ipv6StatelessAddress6 { get; set; }

        int Ipv6StatelessPrefixlen6 { get; set; }

        string Ipv6StatelessAddress7 { get; set; }

        int Ipv6StatelessPrefixlen7 { get; set; }

        string Ipv6StatelessAddress8 { get; set; }

        int Ipv6StatelessPrefixlen8 { get; set; }

        int Ipv6ManualState { get; set; }

        string Ipv6ManualAddress { get; set; }

        int Ipv6ManualPrefixlen { get; set; }

        string Ipv6ManualRouterAddress { get; set; }

        int Ipv6ManualRouterPrefixlen { get; set; }

        /// <summary>
        /// CurrentConnectMode also appears on ICnwidsdPrinterInfo, and ICnwidssWrapper.SetInfo
        /// takes it as an int.
        /// </summary>
        int CurrentConnectMode { get; set; }

        int LanAndDo11Support { get; set; }

        int Dot11Support { get; set; }

        int Dot11Mode { get; set; }

        int Dot11InfraSupportFrequencyBand { get; set; }

        int Dot11InfraSupportPhyType { get; set; }

        int Dot11InfraPhyType { get; set; }

        string Dot11InfraSsid { get; set; }

        int Dot11InfraChannel { get; set; }

        int Dot11InfraAuthentication { get; set; }

        int Dot11InfraEncryption { get; set; }

        /// <summary>
        /// AP mode has its own band, PHY, SSID, channel and security values, kept apart from the
        /// infrastructure ones above.
        /// </summary>
        int Dot11ApmodeSupportFrequencyBand { get; set; }

        int Dot11ApmodeSupportPhyType { get; set; }

        int Dot11ApmodePhyType { get; set; }

        string Dot11ApmodeSsid { get; set; }

        int Dot11ApmodeChannel { get; set; }

        int Dot11ApmodeAuthentication { get; set; }

        int Dot11ApmodeEncryption { get; set; }

        int Dot11DirectPhyType { get; set; }

        string Dot11DirectSsid { get; set; }

        int Dot11DirectChannel { get; set; }

        int Dot11DirectAuthentication { get; set; }

        int Dot11DirectEncryption { get; set; }
    }
}
