namespace Selnevel.IJ.Setup.Net.Cnwidif
{
    using System.Collections.Generic;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// cnwidif interface info class: one network interface of the PC.
    /// </summary>
    public class CnwidifIfInfo : ICnwidifIfInfo
    {
        /// <inheritdoc />
        public uint IfIndex { get; set; }

        /// <inheritdoc />
        public string MacAddressStr { get; set; }

        /// <inheritdoc />
        public bool IsEnable { get; set; }

        /// <inheritdoc />
        public bool IsIpv4Enable { get; set; }

        /// <inheritdoc />
        public bool IsDhcpv4Enable { get; set; }

        /// <inheritdoc />
        public uint Ipv4AddressCount { get; set; }

        /// <summary>
        /// Gets the IPv4 addresses. The lists start empty rather than null, so callers can walk
        /// them for an interface with no address.
        /// </summary>
        public List<ICnwidifIpv4AddressInfo> Ipv4AddressList { get; } = new List<ICnwidifIpv4AddressInfo>();

        /// <inheritdoc />
        public uint Ipv4RouterCount { get; set; }

        /// <inheritdoc />
        public List<ICnwidifIpv4RouterInfo> Ipv4RouterList { get; } = new List<ICnwidifIpv4RouterInfo>();

        /// <inheritdoc />
        public bool IsIpv6Enable { get; set; }

        /// <inheritdoc />
        public uint Ipv6AddressCount { get; set; }

        /// <inheritdoc />
        public List<ICnwidifIpv6AddressInfo> Ipv6AddressList { get; } = new List<ICnwidifIpv6AddressInfo>();

        /// <inheritdoc />
        public uint Ipv6RouterCount { get; set; }

        /// <inheritdoc />
        public List<ICnwidifIpv6RouterInfo> Ipv6RouterList { get; } = new List<ICnwidifIpv6RouterInfo>();

        /// <inheritdoc />
        public bool IsWlan { get; set; }

        /// <inheritdoc />
        public bool IsPowerOnWlan { get; set; }

        /// <inheritdoc />
        public bool IsConnectWlan { get; set; }

        /// <inheritdoc />
        public string ConnectSsidStr { get; set; }

        /// <inheritdoc />
        public uint ConnectChannel { get; set; }

        /// <inheritdoc />
        public bool IsBluetooth { get; set; }
    }
}
