namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// NIC Interface.
    /// </summary>
    public interface INic
    {
        /// <summary>
        /// Gets the type of the NIC.
        /// </summary>
        /// <value>
        /// The type of the NIC.
        /// </value>
        NicType NicType { get; }

        /// <summary>
        /// Gets the NIC index.
        /// </summary>
        /// <value>
        /// The NIC index.
        /// </value>
        uint NicIndex { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is ipv4 enable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is ipv4 enable; otherwise, <c>false</c>.
        /// </value>
        bool IsIpv4Enable { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is DHCP enable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is DHCP enable; otherwise, <c>false</c>.
        /// </value>
        bool IsDhcpEnable { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        bool IsConnected { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is connected WLAN.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected WLAN; otherwise, <c>false</c>.
        /// </value>
        bool IsConnectedWlan { get; }

        /// <summary>
        /// Gets connect SSID.
        /// </summary>
        /// <value>
        /// The connect SSID.
        /// </value>
        string ConnectSsid { get; }
    }
}
