/*
 * Holds one IPv6 router entry of an ICnwidifIfInfo, made up of only its address string.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidifIpv6RouterInfo構造体)
    /// </summary>
    public interface ICnwidifIpv6RouterInfo
    {
        string Ipv6RouterAddressStr { get; set; }
    }
}
