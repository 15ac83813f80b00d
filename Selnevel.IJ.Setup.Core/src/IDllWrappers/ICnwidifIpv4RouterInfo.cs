/*
 * Holds one IPv4 router entry of an ICnwidifIfInfo: the router address as a string and a DHCP
 * flag.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidifIpv4RouterInfo構造体)
    /// </summary>
    public interface ICnwidifIpv4RouterInfo
    {
        string Ipv4RouterAddressStr { get; set; }

        bool IsDhcpv4Enable { get; set; }
    }
}
