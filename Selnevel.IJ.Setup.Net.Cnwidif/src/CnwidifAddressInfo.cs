namespace Selnevel.IJ.Setup.Net.Cnwidif
{
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// One IPv4 address of an interface.
    /// </summary>
    public class CnwidifIpv4AddressInfo : ICnwidifIpv4AddressInfo
    {
        /// <inheritdoc />
        public string Ipv4AddressStr { get; set; }

        /// <inheritdoc />
        public string Ipv4NetMaskAddressStr { get; set; }

        /// <inheritdoc />
        public bool IsDhcpv4Enable { get; set; }
    }

    /// <summary>
    /// One IPv4 default router of an interface.
    /// </summary>
    public class CnwidifIpv4RouterInfo : ICnwidifIpv4RouterInfo
    {
        /// <inheritdoc />
        public string Ipv4RouterAddressStr { get; set; }

        /// <inheritdoc />
        public bool IsDhcpv4Enable { get; set; }
    }

    /// <summary>
    /// One IPv6 address of an interface.
    /// </summary>
    public class CnwidifIpv6AddressInfo : ICnwidifIpv6AddressInfo
    {
        /// <inheritdoc />
        public string Ipv6AddressStr { get; set; }

        /// <inheritdoc />
        public uint Ipv6PrefixLength { get; set; }
    }

    /// <summary>
    /// One IPv6 default router of an interface.
    /// </summary>
    public class CnwidifIpv6RouterInfo : ICnwidifIpv6RouterInfo
    {
        /// <inheritdoc />
        public string Ipv6RouterAddressStr { get; set; }
    }
}
