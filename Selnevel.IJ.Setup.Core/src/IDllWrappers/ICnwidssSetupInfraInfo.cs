/*
 * Carries an infrastructure-mode setup, the type that ICnwidssWrapper.ExecuteCablelessSetup
 * accepts. It covers IPv4 DHCP state and manual addresses, IPv6 states with a manual address and
 * prefix lengths, and the wireless SSID, security and channel. Addresses and keys are strings,
 * while states and codes are ints.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス (CnwidssSetupInfraInfo構造体)
    /// </summary>
    public interface ICnwidssSetupInfraInfo
    {
        int Dot11Mode { get; set; }

        int DhcpState { get; set; }

        string Ipv4ManualAddressStr { get; set; }

        string Ipv4ManualNetMaskAddressStr { get; set; }

        string Ipv4ManualRouterAddressStr { get; set; }

        int Ipv6State { get; set; }

        int Ipv6Dhcp6State { get; set; }

        int Ipv6StatelessState { get; set; }

        int Ipv6ManualState { get; set; }

        string Ipv6ManualAddress { get; set; }

        /// <summary>
        /// Prefix lengths are plain ints; IPv6 bounds them to 0 through 128, but nothing in this
        /// type enforces that.
        /// </summary>
        int Ipv6ManualPrefixlen { get; set; }

        string Ipv6ManualRouterAddress { get; set; }

        int Ipv6ManualRouterPrefixlen { get; set; }

        int Dot11InfraSupportFrequencyBand { get; set; }

        int Dot11InfraSupportPhyType { get; set; }

        string Dot11InfraSsid { get; set; }

        int Dot11InfraAuthentication { get; set; }

        int Dot11InfraEncryption { get; set; }

        int Dot11InfraWepKeyFormat { get; set; }

        int Dot11InfraWepKeyPid { get; set; }

        /// <summary>
        /// The four WEP key slots are separate properties rather than an array, so code that walks
        /// them has to name each one.
        /// </summary>
        string Dot11InfraWepKey1 { get; set; }

        string Dot11InfraWepKey2 { get; set; }

        string Dot11InfraWepKey3 { get; set; }

        string Dot11InfraWepKey4 { get; set; }

        string Dot11InfraWpaPasskey { get; set; }

        string Dot11InfraWpaPasskey255 { get; set; }

        int Dot11InfraChannel { get; set; }
    }
}
