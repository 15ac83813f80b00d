/*
 * Holds one IPv4 address of an ICnwidifIfInfo: the address and net mask as strings, plus a DHCP
 * flag.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidifIpv4AddressInfo構造体)
    /// </summary>
    public interface ICnwidifIpv4AddressInfo
    {
        string Ipv4AddressStr { get; set; }

        string Ipv4NetMaskAddressStr { get; set; }

        bool IsDhcpv4Enable { get; set; }
    }
}
