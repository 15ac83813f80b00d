/*
 * Describes one network interface: its index and MAC, its IPv4 and IPv6 addresses and routers, and
 * its wireless and Bluetooth flags. Each address or router list sits beside a separate Count
 * property.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// DLLラッパーインターフェイスクラス(CnwidifIfInfo構造体)
    /// </summary>
    public interface ICnwidifIfInfo
    {
        uint IfIndex { get; set; }

        string MacAddressStr { get; set; }

        bool IsEnable { get; set; }

        bool IsIpv4Enable { get; set; }

        bool IsDhcpv4Enable { get; set; }

        /// <summary>
        /// The count is settable on its own, and nothing in this interface keeps it equal to
        /// Ipv4AddressList.Count.
        /// </summary>
        uint Ipv4AddressCount { get; set; }

        /// <summary>
        /// The list is get-only, so callers cannot replace it, but they can still add or remove its
        /// items.
        /// </summary>
        List<ICnwidifIpv4AddressInfo> Ipv4AddressList { get; }

        uint Ipv4RouterCount { get; set; }

        List<ICnwidifIpv4RouterInfo> Ipv4RouterList { get; }

        bool IsIpv6Enable { get; set; }

        uint Ipv6AddressCount { get; set; }

        List<ICnwidifIpv6AddressInfo> Ipv6AddressList { get; }

        uint Ipv6RouterCount { get; set; }

        List<ICnwidifIpv6RouterInfo> Ipv6RouterList { get; }

        bool IsWlan { get; set; }

        bool IsPowerOnWlan { get; set; }

        bool IsConnectWlan { get; set; }

        string ConnectSsidStr { get; set; }

        uint ConnectChannel { get; set; }

        bool IsBluetooth { get; set; }
    }
}
