/*
 * Holds one IPv6 address of an ICnwidifIfInfo as a string, with a uint prefix length that IPv6
 * bounds to 0 through 128.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidifIpv6AddressInfo構造体)
    /// </summary>
    public interface ICnwidifIpv6AddressInfo
    {
        string Ipv6AddressStr { get; set; }

        uint Ipv6PrefixLength { get; set; }
    }
}
